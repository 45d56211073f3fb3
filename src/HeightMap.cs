using UnityEngine;

public static class HeightMap
{
    /// <summary>
    /// Layered Perlin noise. amplitude and frequency are changed inside the pixel loop, so later
    /// pixels start from values left by earlier ones whenever persistance or lacunarity is not 1.
    /// </summary>
    public static Texture2D generate2DHeightMap(int width = 128, int height = 128, int xOffset = 0, int yOffset = 0, float scale = 1f, float frequency = 1f, float amplitude = 1f, float persistance = 1f, float lacunarity = 1f, int octaves = 1)
    {
        Texture2D whiteNoise = new Texture2D(width, height);
        Color[] pixels = new Color[width * height];
        float xCord;
        float yCord;
        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                float totalAmp = 0;
                float sample = 0;
                for (int i = 0; i < octaves; i++)
                {
                    totalAmp += amplitude;
                    // The coordinates only reach 0..1/scale*frequency, so the texture shows a
                    // small part of the noise field. xOffset and yOffset are not used.
                    xCord = (float)x / width / scale * frequency; //scale makes the noise more zoomed in/out
                    yCord = (float)y / height / scale * frequency;

                    float noise = Mathf.PerlinNoise(xCord, yCord);
                    sample += (noise) * amplitude; //sample our amplitude
                    amplitude *= persistance;
                    frequency *= lacunarity;
                }
                // This divides by the summed amplitudes, so with amplitude 1 and one octave the
                // value is the raw noise.
                float value = sample / totalAmp;
                // The index is row-major, matching what SetPixels expects; blue carries the full
                // value while red and green are randomly dimmed.
                pixels[y * width + x] = new Color(value * Random.value / 4, value * Random.value, value, 1);
            }
        }
        // Apply is not called here, so callers must call it.
        whiteNoise.SetPixels(pixels);
        return whiteNoise;
    }
}
