/*
 * Checks the whole level after Scene.Load(7): labels, buttons, faction textures, camera and wiring
 * at start, a repeatable layout, the Units queries, and what Restart clears. Its AddCell and Label
 * helpers are shared with the cell and control tests, which place cells with the first and read
 * button captions with the second.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in keeps one scene for the process, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LevelTests
{
    /// <summary>
    /// A cell from the scene's prefab, filed under its faction as the level does.
    /// </summary>
    internal static Cell AddCell(Units units, int faction, Vector3 position)
    {
        Cell cell = units.spawner.SpawnCellPrefab(0).GetComponent<Cell>();
        cell.transform.position = position;
        cell.id = faction;
        cell.units = units;
        units.AddCell(cell, faction);
        return cell;
    }

    internal static string Label(string button)
    {
        // A button's caption is the Text on its first child.
        return GameObject.Find(button).transform.GetChild(0).GetComponent<Text>().text;
    }

    [Fact]
    public void LevelStartBuildsTheHudFactionsCameraAndCommand()
    {
        LevelManager level = Scene.Load(7);
        Units units = level.units;

        string[] labels = level.drawHUD.text.Select(t => t.text).ToArray();
        // The neutral count can be 3 or 4, so the expected label is built from the real count.
        // Factions 2 to 5 start with five cells each and the player with one.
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
            // Every cell of a faction shares one 64-pixel-wide texture object.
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
        for (int i = 0; i < 100; i++)
        {
            Host.Frame();
        }
        Assert.Equal(0, Host.exceptionsLogged);
    }

    [Fact]
    public void TheSameSeedGivesTheSameLayout()
    {
        // Two loads with the same argument must place faction 3's cells identically.
        Vector3[] first = Scene.Load(7).units.cellFaction[3].Select(c => c.transform.position).ToArray();
        Vector3[] again = Scene.Load(7).units.cellFaction[3].Select(c => c.transform.position).ToArray();
        Assert.Equal(first, again);
    }

    [Fact]
    public void UnitQueriesFindTheNearestAndKeepTheLists()
    {
        LevelManager level = Scene.Load(7);
        Units units = level.units;
        // Restart comes first, so the only cells are the three placed here.
        level.Restart();
        Vector3 pos = new Vector3(10, 0, 0);
        Cell near = AddCell(units, 2, new Vector3(9, 0, 0));
        AddCell(units, 2, new Vector3(12, 0, 0));
        AddCell(units, 3, pos);
        // The faction 3 cell sitting at pos is not returned. Of the faction 2 cells, the one 1
        // away beats the one 2 away.
        Assert.Same(near, units.GetClosestCell(pos, 3));

        GameObject nearNutrient = units.SpawnNutrient(null, new Vector3(9, 0, 0));
        units.SpawnNutrient(null, new Vector3(12, 0, 0));
        GameObject item = units.SpawnItem(null, pos);
        // Nutrients and items are told apart by type, and no MEAT exists, so that query gives
        // null.
        Assert.Same(nearNutrient.GetComponent<Nutrient>(), units.GetClosestItem(pos, StaticTypes.Items.NUTRIENT));
        Assert.Same(item.GetComponent<Item>(), units.GetClosestItem(new Vector3(12, 0, 0), StaticTypes.Items.ITEM));
        Assert.Null(units.GetClosestItem(pos, StaticTypes.Items.MEAT));

        // AddUnit and RemoveUnit keep their own list, apart from the cells: after removal it is
        // empty although cells remain.
        units.AddUnit(near);
        Assert.Equal(new Unit[] { near }, units.GetUnits());
        units.RemoveUnit(near);
        Assert.Empty(units.GetUnits());
    }

    [Fact]
    public void RestartRemovesEveryCellAndDroppedNutrient()
    {
        LevelManager level = Scene.Load(7);
        level.units.SpawnNutrient(1, new Vector3(60, 60, 0));
        level.units.SpawnItem(null, new Vector3(1, 1, 0));
        GameObject hunter = Object.FindObjectsOfType<Cell>().Single(c => c.id == -1).gameObject;
        Host.Frame();
        Object.FindObjectOfType<Menu>().RestartGame();
        // The removals made by RestartGame are checked only after this further frame.
        Host.Frame();
        Assert.True(hunter == null);
        Assert.Empty(Object.FindObjectsOfType<Cell>());
        Assert.Empty(Object.FindObjectsOfType<Nutrient>());
        Assert.Empty(Object.FindObjectsOfType<Item>());
        Assert.Null(level.units.GetClosestItem(Vector3.zero, StaticTypes.Items.NUTRIENT));
        Assert.All(level.drawHUD.text, label => Assert.EndsWith(": 0", label.text));
    }
}
