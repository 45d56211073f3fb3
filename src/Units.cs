using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The script that will manage the logistics for all of the units in the scene such as adding and removing units that
/// we currently have alive
/// </summary>
public class Units : MonoBehaviour
{
    /// <summary>
    /// Indexed by faction id. SetFactions must run before any cell with an id of 0 or more is
    /// added.
    /// </summary>
    public List<Cell>[] cellFaction;
    private List<Unit> units = new List<Unit>();
    private List<Cell> cells = new List<Cell>();
    private List<Nutrient> nutrients = new List<Nutrient>();
    private List<Item> items = new List<Item>();
    public MakeMap map;
    public SpawnNewUnit spawner;
    public DrawHUD drawHUD;
    public void SetFactions(int factions)
    {
        cellFaction = new List<Cell>[factions];
        for (int i = 0; i < factions; ++i)
        {
            cellFaction[i] = new List<Cell>();
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        if(cellFaction == null)
        {
            // Runs only when SetFactions was not called before Start.
            SetFactions(2);
        }
    }
    /// <summary>
    /// Skips cells of the given faction. Returns null when the list is empty or every cell belongs
    /// to that faction.
    /// </summary>
    public Cell GetClosestCell(Vector3 pos, int faction)
    {
        Vector3 closest = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
        Cell cell = null;
        foreach(Cell c in cells)
        {
            if (Vector3.Distance(c.transform.position, pos) < Vector3.Distance(closest, pos) && c.id != faction)
            {
                closest = c.transform.position;
                cell = c;
            }
        }
        return cell;
    }
    /// <summary>
    /// Returns null when no item of the requested type exists.
    /// </summary>
    public Item GetClosestItem(Vector3 pos, StaticTypes.Items itemType)
    {
        Vector3 closest = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
        Item item = null;
        foreach (Item c in items)
        {
            if (c.GetItemType() == itemType && Vector3.Distance(c.transform.position, pos) < Vector3.Distance(closest, pos))
            {
                closest = c.transform.position;
                item = c;
            }
        }
        return item;
    }
    /// <summary>
    /// Returns the live list, not a copy, so changes by callers change the manager's state.
    /// </summary>
    public List<Unit> GetUnits()
    {
        return units;
    }
    /// <summary>
    /// Function to remove and item from the list of items
    /// </summary>
    /// <param name="item">The Item that needs to be removed form the List</param>
    public void RemoveItem(Item item)
    {
        // The entry leaves the list before its GameObject is destroyed.
        items.Remove(item);
        Destroy(item.gameObject);
    }
    /// <summary>
    /// Function to add an item to the list
    /// </summary>
    /// <param name="item">The item that needs to be added to the queue</param>
    public void AddItem(Item item)
    {
        items.Add(item);
    }

    /// <summary>
    /// Function to remove a unit from the queue
    /// </summary>
    /// <param name="unit">The unit that needs to be removed</param>
    public void RemoveUnit(Unit unit)
    {
        units.Remove(unit);
    }
    /// <summary>
    /// Function to add a unit to the queue
    /// </summary>
    /// <param name="unit">The unit that needs to be added</param>
    public void AddUnit(Unit unit)
    {
        units.Add(unit);
    }
    /// <summary>
    /// Function to remove and item from the list of nutrients
    /// </summary>
    /// <param name="nut">The nutrient that needs to be removed form the List</param>
    public void RemoveNutrient(Nutrient nut)
    {
        nutrients.Remove(nut);
        Destroy(nut.gameObject);
    }
    /// <summary>
    /// Function to add an item to the list
    /// </summary>
    /// <param name="nut">The nutrient that needs to be added to the queue</param>
    public void AddNutrient(Nutrient nut)
    {
        nutrients.Add(nut);
    }
    /// <summary>
    /// Function to remove a cell from the queue
    /// </summary>
    /// <param name="cell">The Cell that needs to be removed</param>
    public void RemoveCell(Cell cell)
    {
        // Cells with a negative id live only in the shared list and have no faction count to
        // update.
        if (cell.id >= 0)
        {

            RemoveCell(cell, cell.id);
        }
        else
        {
            cells.Remove(cell);
            Destroy(cell.gameObject);
        }
    }
    /// <summary>
    /// Function to add a cell to the queue
    /// </summary>
    /// <param name="cell">The Cell that needs to be added</param>
    public void AddCell(Cell cell)
    {
        if (cell.id >= 0)
        {
            AddCell(cell, cell.id);
        }
        else
        {
            cells.Add(cell);
        }
    }
    public void RemoveCell(Cell cell, int faction)
    {
        if(faction >= 0)
        {
            cellFaction[faction].Remove(cell);
            // The HUD shows the faction's count after the removal.
            UpdateHUD(faction);
        }
        cells.Remove(cell);
        Destroy(cell.gameObject);
    }
    /// <summary>
    /// Function to add a cell to the queue
    /// </summary>
    /// <param name="cell">The Cell that needs to be added</param>
    public void AddCell(Cell cell, int faction)
    {
        if(faction >= 0)
        {
            cellFaction[faction].Add(cell);
            // The HUD shows the faction's count after the addition.
            UpdateHUD(faction);
        }
        cells.Add(cell);
    }
    /// <summary>
    /// The function to spawn a cell that will just copy the cell prefab if he needs the same values then use the other function
    /// </summary>
    /// <param name="cell">The cell object that is wanting to spawn the new cell</param>
    /// <returns>The newly made cell object</returns>
    public GameObject SpawnCell(Cell cell)
    {
        // The copy keeps the source cell's id and is filed under that id.
        GameObject createdObject = Instantiate(cell.gameObject);

        Cell createdCell = createdObject.GetComponent<Cell>();
        AddCell(createdCell, createdCell.id);

        return createdObject;
    }
    /// <summary>
    /// Same as the first cell but it takes a faction number
    /// </summary>
    /// <param name="cell">The cell object that wants to spawn a new Cell</param>
    /// <param name="faction">The faction of the new cell</param>
    /// <returns>The newly made cell object</returns>
    public GameObject SpawnCell(Cell cell, int faction)
    {
        // The copy is filed under the given faction, but its id field stays as copied.
        GameObject createdObject = Instantiate(cell.gameObject);

        Cell createdCell = createdObject.GetComponent<Cell>();
        AddCell(createdCell, faction);

        return createdObject;
    }
    public GameObject SpawnItem(Item item, Vector3 pos)
    {
        // Builds an empty GameObject at pos with a fresh Item component.
        GameObject createdObject = new GameObject();
        createdObject.transform.position = pos;
        Item createdItem = createdObject.AddComponent<Item>();
        AddItem(createdItem);
        return createdObject;
    }
    public GameObject SpawnNutrient(Nutrient nut, Vector3 pos)
    {
        GameObject createdObject = new GameObject();
        createdObject.transform.position = pos;
        Nutrient createdNutrient = createdObject.AddComponent<Nutrient>();
        // Registered in the item list, so item searches can return it.
        AddItem(createdNutrient);
        return createdObject;
    }
    public GameObject SpawnNutrient(int i, Vector3 pos)
    {
        // The spawner supplies the prefab by index. The nutrient is handed this manager
        // afterwards.
        GameObject createdObject = spawner.SpawnItemPrefab(i);
        createdObject.transform.position = pos;
        Nutrient createdNutrient = createdObject.GetComponent<Nutrient>();
        AddItem(createdNutrient);
        createdNutrient.units = this;
        return createdObject;
    }
    /// <summary>
    /// The cleaning queue all of the objects that the unit manager has been tasked with controlling 
    /// will be deleted is such a way that references are not cleared
    /// </summary>
    public void Clear()
    {
        // Iterates over a copy because RemoveCell changes cells, and changing a List inside its
        // own foreach throws.
        List<Cell> cellsCopy = new List<Cell>();
        cellsCopy.AddRange(cells.ToArray());
        foreach (Cell c in cellsCopy)
        {
            RemoveCell(c);
        }
        // Same copy-first pattern for nutrients.
        List<Nutrient> nutrientsCopy = new List<Nutrient>() ;
        nutrientsCopy.AddRange(nutrients.ToArray());
        foreach(Nutrient nut in nutrientsCopy)
        {
            nutrients.Remove(nut);
            Destroy(nut.gameObject);
        }
        List<Item> itemsCopy = new List<Item>();
        itemsCopy.AddRange(items.ToArray());
        foreach(Item item in itemsCopy)
        {
            RemoveItem(item);
            Destroy(item.gameObject);
        }
        foreach (Nutrient nut in itemsCopy.OfType<Nutrient>())
        {
            RemoveItem(nut);
            RemoveNutrient(nut);
            Destroy(nut.gameObject);
        }
        foreach (Nutrient nut in itemsCopy.OfType<Nutrient>())
        {
            RemoveItem(nut);
            RemoveNutrient(nut);
            Destroy(nut.gameObject);
        }

    }
    public void UpdateHUD(int faction)
    {
        // drawHUD must be assigned before any cell with a faction is added or removed.
        drawHUD.UpdateText(faction, cellFaction[faction].Count);
    }
}
