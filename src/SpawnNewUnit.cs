using UnityEngine;

public class SpawnNewUnit : MonoBehaviour
{
    public GameObject[] cellPrefabs;
    public GameObject[] nutrientPrefabs;
    public GameObject[] obstaclePrefabs;

    public GameObject SpawnCell()
    {
        // This builds a bare cell with no mesh, texture or settings assigned; callers must
        // configure it.
        GameObject go = new GameObject();
        Cell cell = go.AddComponent<Cell>();
        MeshFilter meshF = go.AddComponent<MeshFilter>();
        MeshRenderer meshR = go.AddComponent<MeshRenderer>();
        CircleCollider2D circle = go.AddComponent<CircleCollider2D>();
        Rigidbody2D rb = go.AddComponent<Rigidbody2D>();
        AudioSource source = go.AddComponent<AudioSource>();
        TestingAnimations abilities = go.AddComponent<TestingAnimations>();


        return go;
    }
    public GameObject SpawnCellPrefab(int cell)
    {
        // The index must be within cellPrefabs; index 0 is used for neutral cells and hunters.
        GameObject go = Object.Instantiate(cellPrefabs[cell]);
        return go;
    }
    public GameObject SpawnItemPrefab(int item)
    {
        GameObject go = Object.Instantiate(nutrientPrefabs[item]);
        return go;
    }
    public int CellNeutralPrefabs()
    {
        return cellPrefabs.Length;
    }
}
