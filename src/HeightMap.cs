using UnityEngine;

public static class HeightMap
{
    /// <summary>
    /// Layered Perlin noise. Every pixel starts its octaves from the given amplitude and
    /// frequency; the offsets shift the sampled area by that many pixels.
    /// </summary>
    public static Texture2D generate2DHeightMap(int width = 128, int height = 128, int xOffset = 0, int yOffset = 0, float scale = 1f, float frequency = 1f, float amplitude = 1f, float persistance = 1f, float lacunarity = 1f, int octaves = 1)
    {
        Texture2D tex = new Texture2D(width, height);
        Color[] pixels = new Color[width * height];
        float xCord;
        float yCord;
        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                float totalAmp = 0;
                float sample = 0;
                float octaveAmplitude = amplitude;
                float octaveFrequency = frequency;
                for (int i = 0; i < octaves; i++)
                {
                    totalAmp += octaveAmplitude;
                    // The coordinates only reach 0..1/scale*frequency, so the texture shows a
                    // small part of the noise field.
                    xCord = (float)(x + xOffset) / width / scale * octaveFrequency; //scale makes the noise more zoomed in/out
                    yCord = (float)(y + yOffset) / height / scale * octaveFrequency;

                    float noise = Mathf.PerlinNoise(xCord, yCord);
                    sample += (noise) * octaveAmplitude; //sample our amplitude
                    octaveAmplitude *= persistance;
                    octaveFrequency *= lacunarity;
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
        tex.SetPixels(pixels);
        return tex;
    }
}
