using UnityEngine;

public static class SpawnObstacles
{
    /// <summary>
    /// The position argument is unused, so the points stay relative to the object.
    /// </summary>
    public static Vector2[] GetRectEdges2D(Vector3 position, float width, float height)
    {
        float xOffset = width / 2;
        float yOffset = height / 2;
        //Aligns the center of the object with the game object. Use offsets if you want to align perfectly left-right instead of central placement
        Vector2[] arr = new[]
        {
            new Vector2{x=-xOffset, y=-yOffset},//bottom left
            new Vector2{x=xOffset, y=-yOffset},//bottom right
            new Vector2{x=xOffset, y=yOffset},//top right
            new Vector2{x=-xOffset, y=yOffset},//top left
            new Vector2{x=-xOffset, y=-yOffset}//bottom left
            };
        return arr;
    }

    public static GameObject SpawnRectEdges2D(Vector3 position, float width, float height)
    {
        float xOffset = width / 2;
        float yOffset = height / 2;
        // The new object is at the origin, so the collider is centred there unless it is moved
        // afterwards.
        GameObject go = new GameObject();
        EdgeCollider2D edge = go.AddComponent<EdgeCollider2D>();
        Vector2[] arr = new[]
        {
            new Vector2{x=-xOffset, y=-yOffset},//bottom left
            new Vector2{x=xOffset, y=-yOffset},//bottom right
            new Vector2{x=xOffset, y=yOffset},//top right
            new Vector2{x=-xOffset, y=yOffset},//top left
            new Vector2{x=-xOffset, y=-yOffset}//bottom left
            };
        edge.points = arr;
        return go;
    }
    public static GameObject SpawnRectEdges2D(Vector3 position, float width, float height, float x, float y)
    {
        GameObject go = SpawnObstacles.SpawnRectEdges2D(position, width, height);
        // The object is moved to x,y, while the position argument is still ignored.
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }
}
