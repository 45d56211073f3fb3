using UnityEngine;

/// <summary>
/// A component with no fields, so attaching it needs no inspector setup.
/// </summary>
public class Dish : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
