/*
 * Marks a collectible item as a nutrient and lets a touching cell eat it.
 */
using UnityEngine;
using static StaticTypes;
public class Nutrient : Item
{
    public int carbs = 1;
    public override void OnEncounter(Unit unit)
    {
        // GetType is compared exactly, so a subclass of Cell does not match here.
        if (unit.GetType() == typeof(Cell))
        {
            ((Cell)unit).Eat(this);
        }
    }
    public virtual void OnEncounter(Cell cell)
    {
        cell.Eat(this);
    }
    public override StaticTypes.Items GetItemType()
    {
        return StaticTypes.Items.NUTRIENT;
    }
}
