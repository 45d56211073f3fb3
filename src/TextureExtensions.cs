/*
 * Makes and loads textures filled with randomly varied colour and assigns them to renderers. Each
 * generator draws a per-pixel shadow offset that is added to all three channels, then a separate
 * variation per channel, so pixels differ in both brightness and tint. LoadTexture falls back to
 * writing a default PNG through SaveTexture when the file does not exist.
 */
using UnityEngine;

public static class TextureExtensions
{
    /// <param name="size"> size of texture in pixels</param>
    /// <param name="cVar">variation in color </param>
    public static Texture2D GetTexture(int size, int red, int green, int blue, int alpha, int cVar, int shadowVariation)
    {
        Texture2D tex = new Texture2D(size, size, TextureFormat.RGBA32, false);
        for (int x = 0; x < size; x++)
        {
            for (int y = 0; y < size; y++)
            {
                // Integer Random.Range excludes the top, so a shadow variation of 10 gives offsets
                // from -10 to 9.
                int p = Random.Range(-shadowVariation, shadowVariation);
                // Byte-scale inputs such as 245,210,203 are scaled to 0..1, alpha too.
                Vector3 color = new Vector3(Random.Range(red - cVar, red + cVar) + p, Random.Range(green - cVar, green + cVar) + p, Random.Range(blue - cVar, blue + cVar) + p) / 255f;
                tex.SetPixel(x, y, new Color(color.x, color.y, color.z, alpha / 255f));
            }
        }
        // Point filtering keeps the per-pixel noise sharp, and Repeat lets it tile.
        tex.filterMode = FilterMode.Point;
        tex.wrapMode = TextureWrapMode.Repeat;
        tex.Apply();
        return tex;
    }
    /// <summary>
    /// Channels here are 0 to 1 and the float Random.Range includes both ends.
    /// </summary>
    public static Texture2D GetTexture(int size, float red, float green, float blue, float alpha, float cVar, float shadowVariation)
    {
        Texture2D tex = new Texture2D(size, size, TextureFormat.RGBA32, false);
        for (int x = 0; x < size; x++)
        {
            for (int y = 0; y < size; y++)
            {
                float p = Random.Range(-shadowVariation, shadowVariation);
                Vector3 color = new Vector3(Random.Range(red - cVar, red + cVar) + p, Random.Range(green - cVar, green + cVar) + p, Random.Range(blue - cVar, blue + cVar) + p);
                tex.SetPixel(x, y, new Color(color.x, color.y, color.z, alpha));
            }
        }
        tex.filterMode = FilterMode.Point;
        tex.wrapMode = TextureWrapMode.Repeat;
        tex.Apply();
        return tex;
    }
    public static Texture2D GetTexture(int width, int height, float red, float green, float blue, float alpha, float cVar, float shadowVariation)
    {
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGBA32, false);
        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                float p = Random.Range(-shadowVariation, shadowVariation);
                Vector3 color = new Vector3(Random.Range(red - cVar, red + cVar) + p, Random.Range(green - cVar, green + cVar) + p, Random.Range(blue - cVar, blue + cVar) + p);
                tex.SetPixel(x, y, new Color(color.x, color.y, color.z, alpha));
            }
        }
        tex.filterMode = FilterMode.Point;
        tex.wrapMode = TextureWrapMode.Repeat;
        tex.Apply();
        return tex;
    }

    /// <summary>
    /// returns pixel by pixel array for 2d texture
    /// </summary>
    public static Color[,] GetPixels(int xSize, int ySize, float red, float green, float blue, float alpha, float cVar, float shadowVariation)
    {
        // Indexed as [x, y], unlike the flat row-major array that Texture2D.GetPixels returns.
        Color[,] pixels = new Color[xSize, ySize];
        for (int x = 0; x < xSize; x++)
        {
            for (int y = 0; y < ySize; y++)
            {
                float p = Random.Range(-shadowVariation, shadowVariation);
                Vector3 color = new Vector3(Random.Range(red - cVar, red + cVar) + p, Random.Range(green - cVar, green + cVar) + p, Random.Range(blue - cVar, blue + cVar) + p);
                pixels[x, y] = new Color(color.x, color.y, color.z, alpha);
            }
        }
        return pixels;
    }
    public static Color GetPixel(float red, float green, float blue, float alpha, float cVar, float shadowVariation)
    {
        float p = Random.Range(-shadowVariation, shadowVariation);
        Vector3 color = new Vector3(Random.Range(red - cVar, red + cVar) + p, Random.Range(green - cVar, green + cVar) + p, Random.Range(blue - cVar, blue + cVar) + p);
        return new Color(color.x, color.y, color.z, alpha);
    }
    /// <summary>
    /// Expects at least six entries: red, green, blue, alpha, colour variation, shadow variation.
    /// </summary>
    public static Color GetPixel(this float[] vals)
    {
        float p = Random.Range(-vals[5], vals[5]);
        Vector3 color = new Vector3(Random.Range(vals[0] - vals[4], vals[0] + vals[4]) + p, Random.Range(vals[1] - vals[4], vals[1] + vals[4]) + p, Random.Range(vals[2] - vals[4], vals[2] + vals[4]) + p);
        return new Color(color.x, color.y, color.z, vals[3]);
    }
    /// <summary>
    /// Cuts out pixels at evenly spaced intervals as specified by alpha. 
    /// </summary>
    public static Texture2D Cutout(Texture2D tex, float alpha)
    {
        Color[] colors = tex.GetPixels();
        // Cleared indices are n, 2n, 3n and so on below the length: 1024 pixels with alpha 0.25
        // gives n = 256 and clears 256, 512 and 768, while index 0 is never cleared. An alpha of 0
        // clears none.
        int n = Mathf.RoundToInt(colors.Length * alpha);
        int count = n;
        while (count > 0 && n < colors.Length)
        {
            colors[n].a = 0;
            n += count;
        }
        tex.SetPixels(colors);
        tex.filterMode = FilterMode.Trilinear;
        tex.wrapMode = TextureWrapMode.Repeat;
        tex.Apply();
        return tex;
    }
    public static Color[] Cutout(Color[] tex, float alpha)
    {
        int n = Mathf.RoundToInt(tex.Length * alpha);
        int count = n;
        while (count > 0 && n < tex.Length)
        {
            tex[n].a = 0;
            n += count;
        }
        return tex;
    }
    /// <summary>
    /// Builds a 2d png. Returns the bytestream
    /// </summary>
    public static byte[] SavePNGTexture2D(int xSize, int ySize, float red, float green, float blue, float alpha, float cVar, float shadowVariation)
    {
        Texture2D tex = new Texture2D(xSize, ySize, TextureFormat.RGBA32, false);
        for (int x = 0; x < xSize; x++)
        {
            for (int y = 0; y < ySize; y++)
            {
                float p = Random.Range(-shadowVariation, shadowVariation);
                Vector3 color = new Vector3(Random.Range(red - cVar, red + cVar) + p, Random.Range(green - cVar, green + cVar) + p, Random.Range(blue - cVar, blue + cVar) + p);
                tex.SetPixel(x, y, new Color(color.x, color.y, color.z, alpha));
            }
        }
        // Trilinear filtering and Clamp wrap are set only on this texture before encoding.
        tex.filterMode = FilterMode.Trilinear;
        tex.wrapMode = TextureWrapMode.Clamp;
        tex.Apply();
        return tex.EncodeToPNG();
    }
    public static Texture2D LoadTexture(string filename)
    {
        string filepath = Application.dataPath + "/Textures/" + filename + ".png";
        // LoadImage resizes this 1x1 placeholder to the size of the loaded image.
        Texture2D tex = new Texture2D(1, 1);
        if (!System.IO.Directory.Exists(Application.dataPath + "/Textures/"))
        {
            System.IO.Directory.CreateDirectory(Application.dataPath + "/Textures/");
        }
        if (!System.IO.File.Exists(filepath))
        {
            // A missing file is created from the default texture, so a later read finds it.
            SaveTexture(filepath);
        }
        tex.LoadImage(System.IO.File.ReadAllBytes(filepath));
        return tex;
    }
    public static bool SaveTexture(string filepath)
    {
        // Writes a 128x128 texture with the fixed colour 245, 210, 203 out of 255, full alpha,
        // 0.01 colour variation and 0.2 shadow variation.
        System.IO.File.WriteAllBytes(filepath, SavePNGTexture2D(128, 128, 245f / 255f, 210f / 255f, 203f / 255f, 1f, 0.01f, 0.2f));
        return true;
    }
    public static bool SaveTexture(string filepath, Texture2D tex)
    {
        System.IO.File.WriteAllBytes(filepath, tex.EncodeToPNG());
        return true;
    }
    public static Texture2D LoadTexture(string filepath, Texture2D tex)
    {
        // The path is used as given; unlike the other overload it is not built under Textures.
        tex.LoadImage(System.IO.File.ReadAllBytes(filepath));
        return tex;
    }
    public static bool SetImageAsTexture(this Renderer renderer, Texture2D tex)
    {
        if (renderer == null || tex == null)
        {
            return false;
        }
        // Apply uploads any pending pixel changes before the texture is bound.
        tex.Apply();
        // Reading renderer.material gives this renderer its own material instance, so other
        // renderers that share the original are unaffected.
        renderer.material.SetTexture("_MainTex", tex);
        // The material is also switched to Cutout blend mode through StandardShaderUtils.
        StandardShaderUtils.ChangeRenderMode(renderer.material, StandardShaderUtils.BlendMode.Cutout);
        return true;
    }
}
