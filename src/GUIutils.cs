using UnityEngine;

/// <summary>
/// Screen-space helpers for the drag box that IssueCommand draws and selects with.
/// </summary>
public static class GUIutils
{
    private static Texture2D whiteTexture;

    /// <summary>
    /// The one-pixel white texture the rectangles are drawn with, made on the first call.
    /// </summary>
    public static Texture2D Tex()
    {
        if (whiteTexture == null)
        {
            whiteTexture = new Texture2D(1, 1);
            whiteTexture.SetPixel(0, 0, Color.white);
            whiteTexture.Apply();
        }
        return whiteTexture;
    }

    /// <summary>
    /// The rect between two mouse positions, in GUI space, whose y runs down from the top of the
    /// screen while mouse y runs up from the bottom.
    /// </summary>
    public static Rect GetScreenRect(Vector3 screenPosition1, Vector3 screenPosition2)
    {
        Vector3 low = Vector3.Min(screenPosition1, screenPosition2);
        Vector3 high = Vector3.Max(screenPosition1, screenPosition2);
        return new Rect(low.x, Screen.height - high.y, high.x - low.x, high.y - low.y);
    }

    public static void DrawScreenRect(Rect rect, Color color)
    {
        GUI.color = color;
        GUI.DrawTexture(rect, Tex());
        GUI.color = Color.white;
    }

    /// <summary>
    /// Four bars of the given thickness along the inside of the rect.
    /// </summary>
    public static void DrawScreenRectBorder(Rect rect, float thickness, Color color)
    {
        DrawScreenRect(new Rect(rect.xMin, rect.yMin, rect.width, thickness), color);
        DrawScreenRect(new Rect(rect.xMin, rect.yMax - thickness, rect.width, thickness), color);
        DrawScreenRect(new Rect(rect.xMin, rect.yMin, thickness, rect.height), color);
        DrawScreenRect(new Rect(rect.xMax - thickness, rect.yMin, thickness, rect.height), color);
    }

    /// <summary>
    /// The viewport box between two screen points, deep from the camera's near to its far plane,
    /// so that a point from WorldToViewportPoint in front of the camera can be tested against it.
    /// </summary>
    public static Bounds GetViewportBounds(Camera camera, Vector3 screenPosition1, Vector3 screenPosition2)
    {
        Vector3 corner1 = camera.ScreenToViewportPoint(screenPosition1);
        Vector3 corner2 = camera.ScreenToViewportPoint(screenPosition2);
        Vector3 min = Vector3.Min(corner1, corner2);
        Vector3 max = Vector3.Max(corner1, corner2);
        min.z = camera.nearClipPlane;
        max.z = camera.farClipPlane;
        Bounds bounds = new Bounds();
        bounds.SetMinMax(min, max);
        return bounds;
    }
}
