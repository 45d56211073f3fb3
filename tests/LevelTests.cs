using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    internal static string Label(string button)
    {
        return GameObject.Find(button).transform.GetChild(0).GetComponent<Text>().text;
    }

    [Fact]
    public void LevelStartBuildsTheHudFactionsCameraAndCommand()
    {
        LevelManager level = Scene.Load(7);
        Units units = level.units;

        string[] labels = level.drawHUD.text.Select(t => t.text).ToArray();
        int neutral = units.cellFaction[0].Count;
        Assert.InRange(neutral, 3, 4);
        Assert.Equal(new[] { "Neutral: " + neutral, "Player: 1", "Faction 2: 5", "Faction 3: 5", "Faction 4: 5", "Faction 5: 5" }, labels);
        Assert.Equal("Main Menu", Label("Menu Button"));
        Assert.Equal("Quit", Label("Quit Button"));
        Assert.Equal("Resume Game", Label("Resume Button"));
        Assert.Equal("Idle", Label("Idle Button"));
        Assert.Equal(3, Object.FindObjectOfType<Dropdown>().options.Count);

        for (int faction = 2; faction <= 5; faction++)
        {
            Texture skin = units.cellFaction[faction][0].GetComponent<Renderer>().material.GetTexture("_MainTex");
            Assert.Equal(64, skin.width);
            Assert.All(units.cellFaction[faction], c => Assert.Same(skin, c.GetComponent<Renderer>().material.GetTexture("_MainTex")));
        }
        Assert.Single(Object.FindObjectsOfType<Cell>(), c => c.id == -1);

        Vector3 player = units.cellFaction[1][0].transform.position;
        Assert.Equal(new Vector3(player.x, player.y, -20), Camera.main.transform.position);
        Assert.Same(units, level.command.units);
        Assert.Same(level.command, level.drawHUD.ic);
        Assert.Same(units, level.fOW.units);
    }

    [Fact]
    public void TheSameSeedGivesTheSameLayout()
    {
        Vector3[] first = Scene.Load(7).units.cellFaction[3].Select(c => c.transform.position).ToArray();
        Vector3[] again = Scene.Load(7).units.cellFaction[3].Select(c => c.transform.position).ToArray();
        Assert.Equal(first, again);
    }
}
