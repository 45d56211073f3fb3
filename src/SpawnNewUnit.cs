/*
 * Creates cell and nutrient objects, either as a bare object with the components a cell needs or
 * as a copy of an inspector prefab chosen by index.
 */
using UnityEngine;

public class SpawnNewUnit : MonoBehaviour
{
    public GameObject[] cellPrefabs;
    public GameObject[] nutrientPrefabs;
    public GameObject[] obstaclePrefabs;

    public GameObject SpawnCell()
    {
        // Components are added in this order to a new empty object; no prefab is involved.
        GameObject go = new GameObject();
        go.AddComponent<Cell>();
        go.AddComponent<MeshFilter>();
        go.AddComponent<MeshRenderer>();
        go.AddComponent<CircleCollider2D>();
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<AudioSource>();
        go.AddComponent<TestingAnimations>();


        return go;
    }
    public GameObject SpawnCellPrefab(int index)
    {
        // The index must lie inside cellPrefabs; LevelManager keeps it there with a modulo.
        return Object.Instantiate(cellPrefabs[index]);
    }
    public GameObject SpawnItemPrefab(int index)
    {
        // Items are taken from nutrientPrefabs only.
        return Object.Instantiate(nutrientPrefabs[index]);
    }
    public int CellNeutralPrefabs()
    {
        return cellPrefabs.Length;
    }
}
