/*
 * Pans and zooms the camera from the Horizontal/Vertical axes, the scroll wheel and Page Up/Down.
 * Update passes each frame's input to Move, which advances a logical target (currPosition), clamps
 * it with CheckBounds and eases the real transform toward it.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    public float speed = 5.0f;

    public int mapWidth = 128;
    public int mapHeight = 128;
    private Vector3 movement;
    private Transform loc;
    private Vector3 currPosition;
    private Vector3 nextPosition;
    private float camHeight = 200f;
    void Awake()
    {
        loc = transform;
        currPosition = loc.position;
    }
    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.PageUp))
        {
            Move(0f, 0f, 1f);
        }
        if (Input.GetKeyDown(KeyCode.PageDown))
        {
            Move(0f, 0f, -1f);
        }
        float hsp = -Input.GetAxisRaw("Horizontal");
        float zsp = Input.GetAxisRaw("Mouse ScrollWheel");
        float vsp = -Input.GetAxisRaw("Vertical");
        Move(hsp, vsp, zsp);
    }
    void Move(float x, float y, float z)
    {
        movement.Set(x, y, z);
        // Pan speed scales with height through the z/2 factor: at z = -10 it is -5, which also
        // turns the negated axis values back to screen direction.
        movement = movement.normalized * speed * Time.unscaledDeltaTime * currPosition.z/2;
        movement.z = z * speed * speed * Time.unscaledDeltaTime * -currPosition.z * 2;
        nextPosition = currPosition + movement;
        nextPosition = CheckBounds(nextPosition);
        currPosition = nextPosition;
        // Unscaled time keeps the camera moving while timeScale is 0.
        loc.position = Vector3.Lerp(transform.position, nextPosition, Time.unscaledDeltaTime * speed);
    }
    /// <summary>
    /// Move builds on currPosition, not the transform, so any outside repositioning must also go
    /// through here.
    /// </summary>
    public void SetCurrPosition(Vector3 pos)
    {
        currPosition = pos;
    }

    public Vector3 CheckBounds(Vector3 pos)
    {
        if (pos.z > -1f) { pos.z = -1f; }
        if (pos.z < -camHeight) { pos.z = -camHeight; }

        if (pos.x < -mapWidth/2 || pos.x > mapWidth/2) { pos.x = pos.x > 0 ? mapWidth/2 : -mapWidth/2; }
        if (pos.y < -mapHeight/2 || pos.y > mapHeight/2) { pos.y = pos.y > 0 ? mapHeight/2 : -mapHeight/2; }
        return pos;
    }
}
