/*
 * Handles box selection and move orders for the player's faction. A left-button drag records its
 * start point and OnGUI draws the rectangle. On release, every cell of cellFaction[faction] inside
 * the drag's viewport bounds joins selectedObjects. Each frame, selection circles are created or
 * destroyed to match that list. A right click raycasts into the world and sends each selected cell
 * to the hit point, queued when Left Control is held.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class IssueCommand : MonoBehaviour
{
    public Units units;
    bool isSelecting = false;
    Vector3 mousePosition1;
    public GameObject selectionCirclePrefab;
    public int faction = 1;
    public List<Unit> selectedObjects = new List<Unit>();
    public DrawHUD drawHUD;
    void Update()
    {
        // Circles are removed at once on a new press, but isSelected is reset only for cells that
        // still had a circle.
        if (Input.GetMouseButtonDown(0))
        {
            // clear out existing selection - create new selection group
            selectedObjects.Clear();
            isSelecting = true;
            mousePosition1 = Input.mousePosition;
            Debug.Log(units.cellFaction[faction].Count);
            for (int i=0; i<units.cellFaction[faction].Count; i++)
            {
               
                Cell cell = units.cellFaction[faction][i];

                if ((cell.selectionCircle != null))
                {
                    Destroy(cell.selectionCircle.gameObject);
                    cell.selectionCircle = null;
                    cell.isSelected = false;
                }
               
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            for (int i = 0; i < units.cellFaction[faction].Count; i++)
            {
                Cell cell = units.cellFaction[faction][i];
                if (IsWithinSelectionBounds(cell.gameObject))
                {
                    selectedObjects.Add(cell);
                    cell.isSelected = true;
                }
            }
            string str = "Selecting " + selectedObjects.Count + " Units";
            foreach (Cell cell in selectedObjects)
            {
                str = str + "-> "+cell.gameObject.name;
            }
            Debug.Log(str);
            // This line must stay after the loop, because IsWithinSelectionBounds returns false
            // once isSelecting is cleared.
            isSelecting = false;
        }

        // Circle sync runs only while something is selected. After a new press empties the list,
        // the earlier loop has already removed the circles.
        if(selectedObjects.Count > 0)
        {
            for (int i = 0; i < units.cellFaction[faction].Count; i++)
            {
                Cell cell = units.cellFaction[faction][i];                
                if (selectedObjects.Contains(cell))
                {
                    if (cell.selectionCircle == null)
                    {
                        cell.selectionCircle = Instantiate(selectionCirclePrefab);
                        // Passing false keeps the prefab's local placement relative to the cell.
                        // The next line zeroes its world rotation once, at creation.
                        cell.selectionCircle.transform.SetParent(cell.transform, false);
                        cell.selectionCircle.transform.eulerAngles = new Vector3(0, 0, 0);
                    }
                }
                else 
                {
                    if (cell.selectionCircle != null)
                    {
                        Destroy(cell.selectionCircle.gameObject);
                        cell.selectionCircle = null;
                    }
                }
            }
        }

        if (Input.GetMouseButtonDown(1))
        {
            
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            // Ray length is |2z + 2| of the camera, so at z = -10 it reaches 18 units.
            // Physics.Raycast only hits 3D colliders.
            if (Physics.Raycast(ray, out hit, Mathf.Abs(Camera.main.transform.position.z * 2f + 2f)))
            {
                // This unbraced if guards the whole foreach, so clicks on the UI layer issue no
                // orders.
                if(hit.transform.gameObject.layer != LayerMask.NameToLayer("UI"))
                foreach (Cell cell in selectedObjects)
                {
                    // Holding Left Control passes true as MoveTo's addToQueue.
                    Move(cell, hit.point, Input.GetKey(KeyCode.LeftControl));
                }
            }
        }
    }

    public void Move(Cell cell, Vector3 pos, bool addToQueue)
    {
        cell.MoveTo(pos, addToQueue);
    }

    public bool IsWithinSelectionBounds(GameObject gameObject)
    {
        if (!isSelecting)
            return false;

        var camera = Camera.main;
        var viewportBounds =
            GUIutils.GetViewportBounds(camera, mousePosition1, Input.mousePosition);

        return viewportBounds.Contains(
            camera.WorldToViewportPoint(gameObject.transform.position));
    }

    void OnGUI()
    {
        if (isSelecting)
        {
            // Create a rect from both mouse positions
            var rect = GUIutils.GetScreenRect(mousePosition1, Input.mousePosition);
            GUIutils.DrawScreenRect(rect, new Color(0.8f, 0.8f, 0.95f, 0.25f));
            GUIutils.DrawScreenRectBorder(rect, 2, new Color(0.8f, 0.8f, 0.95f));
        }
    }

    /// <summary>
    /// Only id 1 (move) is handled, and any other id is ignored.
    /// </summary>
    public void CommandType(int id, Unit unit, Vector3 pos, bool addToQueue)
    {
        switch (id)
        {
            case 1:
                unit.MoveTo(pos, addToQueue);
                break;
        }
    }

    public void SetCellsIdle(bool idle)
    {
        for (int i = 0; i < selectedObjects.Count; i++)
        {
            // Only selected units whose id equals faction are changed.
            if (selectedObjects[i].id == faction) selectedObjects[i].idleMovement = idle;
        }
    }
}
