using UnityEngine;
using Xunit;

public class TextureTests
{
    [Fact]
    public void HeightMapStartsEveryPixelFromTheArgumentsAndUsesTheOffsets()
    {
        Texture2D tex = HeightMap.generate2DHeightMap(4, 4, 1, 2, 1f, 1f, 1f, 0.5f, 2f, 2);
        for (int x = 0; x < 4; x++)
        {
            for (int y = 0; y < 4; y++)
            {
                float expected = (Mathf.PerlinNoise((x + 1) / 4f, (y + 2) / 4f) + 0.5f * Mathf.PerlinNoise((x + 1) / 2f, (y + 2) / 2f)) / 1.5f;
                Assert.Equal(expected, tex.GetPixel(x, y).b, 5);
            }
        }
    }

    [Fact]
    public void FogRevealsThePlayersCellsEveryInterval()
    {
        LevelManager level = Scene.Load(7);
        MyFogOfWar fog = level.fOW;
        fog.updateFog = 0.5f;
        for (int i = 0; i < 50; i++)
        {
            Host.Frame();
        }
        Assert.Equal(3, fog.fogCS.dispatches.Count);
        Assert.Equal((fog.fogCS.FindKernel("HoleFog"), 16, 16, 1), fog.fogCS.dispatches[2]);
        Assert.Equal(1, ((ComputeBuffer)fog.fogCS.values["revealers"]).count);
        Vector3 player = level.units.cellFaction[1][0].transform.position;
        Assert.Equal(player.x + 64, fog.revealers[0].x, 2);
        Assert.Equal(player.y + 64, fog.revealers[0].y, 2);
        Assert.Same(fog.tex, fog.GetComponent<Renderer>().material.GetTexture("_MainTex"));
    }

    [Fact]
    public void GeneratedTexturesKeepTheirTintAndAlpha()
    {
        Color bytes = TextureExtensions.GetTexture(1, 245, 210, 203, 128, 0, 0).GetPixel(0, 0);
        Assert.Equal(new Color(245 / 255f, 210 / 255f, 203 / 255f, 128 / 255f), bytes);
        Assert.Equal(0.25f, TextureExtensions.GetTexture(1, 0.5f, 0.5f, 0.5f, 0.25f, 0f, 0f).GetPixel(0, 0).a);
        Assert.Equal(0.25f, TextureExtensions.GetTexture(2, 1, 0.5f, 0.5f, 0.5f, 0.25f, 0f, 0f).GetPixel(1, 0).a);
    }
}
