/*
 * Paints a noise texture onto the map plane and scales the plane to the map size, using either the
 * assigned prefab or this object. Holding R makes a new texture every frame while the key is down.
 */
using UnityEngine;

public class MakeMap : MonoBehaviour
{
    public GameObject prefab;
    private Texture2D tex;
    public int WIDTH = 16, HEIGHT = 16;
    public int mapWidth = 128, mapHeight = 128;
    public float scale = 1f;
    // Use this for initialization
    void Start()
    {
        tex = HeightMap.generate2DHeightMap(WIDTH, HEIGHT, 0, 0, scale);
        // Apply uploads the pixels set by the generator so the material shows them.
        tex.Apply();
        if (prefab != null)
        {
            prefab.GetComponent<MeshRenderer>().material.SetTexture("_MainTex", tex);
            // The plane is scaled to twice the map size, e.g. 128 gives 256 units.
            prefab.transform.localScale = new Vector3(mapWidth * 2, mapHeight * 2, 1);
        }
        else
        {
            transform.localScale = new Vector3(mapWidth * 2, mapHeight * 2, 1);
            gameObject.GetComponent<MeshRenderer>().material.SetTexture("_MainTex", tex);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // GetKey is true every frame the key is held, not only on the frame it is pressed.
        if (Input.GetKey(KeyCode.R)) Generate();
    }
    private void Generate()
    {
        // The previous texture is released, since textures made at run time are not collected.
        Destroy(tex);
        // With zero offsets the noise itself comes out the same each time; only the random tint in
        // the red and green channels changes.
        tex = HeightMap.generate2DHeightMap(WIDTH, HEIGHT, 0, 0, scale);
        tex.Apply();
        GameObject target = prefab != null ? prefab : gameObject;
        target.GetComponent<MeshRenderer>().material.SetTexture("_MainTex", tex);
    }
    public void ScaleMap(float x, float y, float z, Transform trans)
    {
        trans.localScale = new Vector3(x, y, z);
    }
    public void SpawnEndBarrier() {
        
    }
}
