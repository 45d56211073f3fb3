/*
 * Tests the texture and map tools: the height map's octave sum, the fog-of-war compute dispatches
 * and revealers, generated and cut-out textures, PNG loading and saving, rectangle obstacles,
 * renderer skins, and the UI builders that hang controls under a canvas. Most tests run on a bare
 * scene from Host.Clear or on no scene, while the fog and map tests load a level and step frames.
 */
using System.IO;
using System.Linq;
using MyExtensions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TextureTests
{
    [Fact]
    public void HeightMapStartsEveryPixelFromTheArgumentsAndUsesTheOffsets()
    {
        // Each pixel is two noise samples taken at offsets (1, 2): scale 4 with weight 1 and scale
        // 2 with weight 0.5, divided by the total weight 1.5. For example, pixel (0, 0) samples
        // (0.25, 0.5) and (0.5, 1). Only blue is checked.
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
        // With updateFog at 0.5, 50 frames yield three dispatches. The third uses kernel HoleFog
        // on 16 × 16 × 1 groups, with one revealer for the lone player cell.
        fog.updateFog = 0.5f;
        for (int i = 0; i < 50; i++)
        {
            Host.Frame();
        }
        Assert.Equal(3, fog.fogCS.dispatches.Count);
        Assert.Equal((fog.fogCS.FindKernel("HoleFog"), 16, 16, 1), fog.fogCS.dispatches[2]);
        Assert.Equal(1, ((ComputeBuffer)fog.fogCS.values["revealers"]).count);
        Vector3 player = level.units.cellFaction[1][0].transform.position;
        // A revealer is the player's position shifted by 64 on each axis.
        Assert.Equal(player.x + 64, fog.revealers[0].x, 2);
        Assert.Equal(player.y + 64, fog.revealers[0].y, 2);
        Assert.Same(fog.tex, fog.GetComponent<Renderer>().material.GetTexture("_MainTex"));

        // With no player cell left there is nothing to reveal, and the fog still updates.
        level.units.RemoveCell(level.units.cellFaction[1][0]);
        for (int i = 0; i < 25; i++)
        {
            Host.Frame();
        }
        Assert.Equal(0, Host.exceptionsLogged);
        Assert.Equal(4, fog.fogCS.dispatches.Count);
    }

    [Fact]
    public void GeneratedTexturesKeepTheirTintAndAlpha()
    {
        // Integer channels are taken as bytes over 255 and float channels as given. The two-size
        // form takes width and height, and GetPixels gives a 2D array indexed [x, y].
        Color bytes = TextureExtensions.GetTexture(1, 245, 210, 203, 128, 0, 0).GetPixel(0, 0);
        Assert.Equal(new Color(245 / 255f, 210 / 255f, 203 / 255f, 128 / 255f), bytes);
        Assert.Equal(0.25f, TextureExtensions.GetTexture(1, 0.5f, 0.5f, 0.5f, 0.25f, 0f, 0f).GetPixel(0, 0).a);
        Assert.Equal(0.25f, TextureExtensions.GetTexture(2, 1, 0.5f, 0.5f, 0.5f, 0.25f, 0f, 0f).GetPixel(1, 0).a);
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 0.25f), TextureExtensions.GetPixels(2, 3, 0.5f, 0.5f, 0.5f, 0.25f, 0f, 0f)[1, 2]);
    }

    [Fact]
    public void MapGetsAHeightMapAndHoldingRMakesNewOnes()
    {
        Scene.Load(7);
        MakeMap map = Object.FindObjectOfType<MakeMap>();
        Host.Frame();
        Material material = map.GetComponent<MeshRenderer>().material;
        Texture first = material.GetTexture("_MainTex");
        // After the first frame the map has a 16 × 16 height map and is scaled to 256 × 256.
        Assert.Equal((16, 16), (first.width, first.height));
        Assert.Equal(new Vector3(256, 256, 1), map.transform.localScale);
        // While R stays held, each frame swaps in a new texture object.
        Host.PressKey(KeyCode.R);
        Host.Frame();
        Texture second = material.GetTexture("_MainTex");
        Host.Frame();
        Assert.NotSame(first, second);
        Assert.NotSame(second, material.GetTexture("_MainTex"));
        map.ScaleMap(1, 2, 3, map.transform);
        Assert.Equal(new Vector3(1, 2, 3), map.transform.localScale);
    }

    [Fact]
    public void SampleFogFillsSevenRevealers()
    {
        LevelManager level = Scene.Load(7);
        Host.Frame();
        // SampleFog fills seven revealers, with sight radii from 10 to 70 in steps of 10.
        level.fOW.SampleFog();
        Assert.Equal(7, level.fOW.revealers.Length);
        Assert.Equal(new float[] { 10, 20, 30, 40, 50, 60, 70 }, level.fOW.sight);
    }

    [Fact]
    public void ObstacleEdgesCloseTheRectangle()
    {
        Host.Clear();
        // These are the corners of a 4 × 2 box centred on the origin, going round from (-2, -1)
        // and repeating it as the fifth point to close the outline.
        Vector2[] corners = SpawnObstacles.GetRectEdges2D(Vector3.zero, 4, 2);
        Vector2[] expected = { new Vector2(-2, -1), new Vector2(2, -1), new Vector2(2, 1), new Vector2(-2, 1), new Vector2(-2, -1) };
        Assert.Equal(expected, corners);
        GameObject go = SpawnObstacles.SpawnRectEdges2D(Vector3.zero, 4, 2, 5, 6);
        Assert.Equal(expected, go.GetComponent<EdgeCollider2D>().points);
        Assert.Equal(new Vector3(5, 6, 0), go.transform.position);
    }

    [Fact]
    public void LoadTextureWritesItsPngOnceThenReadsItBack()
    {
        string path = Application.dataPath + "/Textures/x.png";
        // Deleting the file first makes LoadTexture create the 128 × 128 image and write it. Its
        // first four bytes are the PNG signature, and the second load reads the written file back.
        if (File.Exists(path))
        {
            File.Delete(path);
        }
        Texture2D tex = TextureExtensions.LoadTexture("x");
        Assert.Equal((128, 128), (tex.width, tex.height));
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(path).Take(4));
        Assert.Equal(tex.GetPixels(), TextureExtensions.LoadTexture("x").GetPixels());
        string copy = Application.dataPath + "/Textures/copy.png";
        TextureExtensions.SaveTexture(copy, tex);
        Assert.Equal(tex.GetPixels(), TextureExtensions.LoadTexture(copy, new Texture2D(1, 1)).GetPixels());
    }

    [Fact]
    public void SetImageAsTextureShowsARoundSkinInCutoutMode()
    {
        Host.Clear();
        MeshRenderer renderer = new GameObject().AddComponent<MeshRenderer>();
        // The filled circle is clear at the corner and opaque at (8, 8). SetImageAsTexture puts it
        // on the material in alpha-test cutout mode and returns false when either side is null.
        Texture2D skin = CellSkinGenerator.FilledCircle(8);
        Assert.True(renderer.SetImageAsTexture(skin));
        Assert.Same(skin, renderer.material.GetTexture("_MainTex"));
        Assert.True(renderer.material.IsKeywordEnabled("_ALPHATEST_ON"));
        Assert.Equal((0f, 1f), (skin.GetPixel(0, 0).a, skin.GetPixel(8, 8).a));
        Assert.False(renderer.SetImageAsTexture(null));
        Assert.False(TextureExtensions.SetImageAsTexture(null, skin));
    }

    [Fact]
    public void CutoutClearsEvenlySpacedPixels()
    {
        Texture2D tex = TextureExtensions.GetTexture(10, 1f, 1f, 1f, 1f, 0f, 0f);
        Color[] pixels = TextureExtensions.Cutout(tex, 0.3f).GetPixels();
        // A 10 × 10 opaque texture has 100 pixels. At 0.3 only 30, 60 and 90 are cleared, so pixel
        // 0 stays.
        Assert.Equal(new[] { 30, 60, 90 }, Enumerable.Range(0, 100).Where(i => pixels[i].a == 0));
    }

    [Fact]
    public void UiBuildersPutAControlWithImageAndLabelUnderTheCanvas()
    {
        Host.Clear();
        Canvas canvas = new GameObject("Canvas").AddComponent<Canvas>();
        Font font = new Font("Placeholder");
        GameObject button = new GameObject("Button");
        // Each builder parents its control to the canvas, makes the control's Image its target
        // graphic, and returns a child Text. The button's Text uses the given font.
        Text label = button.CreateButton(canvas, font);
        GameObject dropDown = new GameObject("Dropdown");
        Text dropDownLabel = dropDown.CreateDropDown(canvas, font);
        Assert.Same(canvas.transform, button.transform.parent);
        Assert.Same(button.GetComponent<Image>(), button.GetComponent<Button>().targetGraphic);
        Assert.Equal((button.transform, font), (label.transform.parent, label.font));
        Assert.Same(canvas.transform, dropDown.transform.parent);
        Assert.Same(dropDown.GetComponent<Image>(), dropDown.GetComponent<Dropdown>().targetGraphic);
        Assert.Same(dropDown.transform, dropDownLabel.transform.parent);
    }
}
