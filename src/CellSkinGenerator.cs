/*
 * Builds a square texture, twice the radius on a side, holding a disc. Pixels farther than the
 * radius from the centre are transparent, an inner disc takes its colours from one random value
 * set, and the outer band takes them from a second set. FilledCircle creates the texture, has Skin
 * fill every pixel, then sets point filtering and clamped wrapping.
 */
using UnityEngine;
public static class CellSkinGenerator
{
    public static Texture2D FilledCircle(int radius)
    {
        Texture2D tex = new Texture2D(radius * 2, radius * 2);
        tex = Skin(tex, radius);
        tex.filterMode = FilterMode.Point;
        tex.wrapMode = TextureWrapMode.Clamp;
        return tex;
    }
    static Texture2D Skin(Texture2D tex, int radius)
    {
        float[] rimValues = RandomValues();
        float[] fillValues = RandomValues();
        // Truncation sets the band's inner edge: a radius of 10 gives (int)9.5 = 9, so the band
        // runs from 9 to 10.
        int innerSize = (int)(radius - radius * 0.05f);
        // Offsetting by radius maps x and y from -radius to radius-1 onto texels 0 to 2*radius-1.
        for (int y = -radius; y < radius; y++)
        {
            for (int x = -radius; x < radius; x++)
            {
                Vector2 pos = new Vector2(x, y);
                if (pos.magnitude > radius)
                {
                    tex.SetPixel(x + radius, y + radius, new Color(0,0,0,0));// set to transparent
                }
                else if(pos.magnitude < innerSize)
                {
                        tex.SetPixel(x + radius, y + radius, fillValues.GetPixel());
                }
                else
                {
                    tex.SetPixel(x + radius, y + radius, rimValues.GetPixel());
                }
            }
        }
        return tex;
    }
    public static float[] RandomValues()
    {
        float[] random = new float[6];
        for(int  i = 0; i<6; i++)
        {
            if (i < 3)
            {
                random[i] = Random.Range(0f, 1f);
            }
            if(i == 3)
            {
                // Both bounds are ints, so this yields 1. Index 5 is always 0.
                random[i] = Random.Range(1, 1);
            }
            if(i == 4)
            {
                random[i] = Random.Range(0f, 0.5f);
            }
            if(i == 5)
            {
                random[i] = Random.Range(0f, 0f);
            }
        }
        return random;
    }
}
