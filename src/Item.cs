/*
 * Base for world items. OnCreate registers with units, OnRemove unregisters and destroys the item,
 * Update calls OnIdle every frame, and a 2D collision with a Unit calls OnEncounter. Subclasses
 * override these hooks.
 */
using UnityEngine;

public class Item : MonoBehaviour
{
    public Units units;

    public void Update()
    {
        OnIdle();
    }
    public virtual void OnRemove() {
        units.RemoveItem(this);
        Destroy(this.gameObject);
    }
    public void OnCollisionEnter2D(Collision2D collision)
    {
        Unit unit = collision.gameObject.GetComponent<Unit>();
        if (unit != null)
        {
            OnEncounter(unit);
        }
    }

    public virtual void OnIdle()
    {
    }

    public virtual void OnEncounter(Unit unit)
    {
    }

    public virtual void OnCreate()
    {
        units.AddItem(this);
    }

    public virtual StaticTypes.Items GetItemType()
    {
        return StaticTypes.Items.ITEM;
    }
}
