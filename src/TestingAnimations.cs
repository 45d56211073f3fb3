using UnityEngine;

public class TestingAnimations : MonoBehaviour
{
    public Texture2D tex;
    void Start()
    {
        // Applies tex once at start. Needs a MeshRenderer on the same object.
        gameObject.GetComponent<MeshRenderer>().SetImageAsTexture(tex);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
