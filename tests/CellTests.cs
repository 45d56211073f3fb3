/*
 * Tests Cell through the test host. Each test starts from Host.Clear or Scene.Load(7), places or
 * picks cells, steps time with Host.Frame, and checks growth, velocity, the per-faction lists and
 * the HUD labels. Cells are placed at exact spots through LevelTests.AddCell, and growth is
 * compared to a few decimals because frames cost growth.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CellTests
{
    private static Cell NewCell(int id, bool attackNeutral = false)
    {
        Cell cell = new GameObject("Cell").AddComponent<Cell>();
        cell.id = id;
        cell.attackNeutral = attackNeutral;
        return cell;
    }

    [Fact]
    public void CheckIDFollowsTheFactionRules()
    {
        // As asserted, CheckID is true across different ids and false on the same id. It is false
        // on a neutral (id 0) unless the acting cell has attackNeutral, and a neutral with
        // attackNeutral still gets false on the player.
        Host.Clear();
        Cell player = NewCell(1);
        Assert.True(player.CheckID(NewCell(2)));
        Assert.False(player.CheckID(NewCell(1)));
        Assert.False(player.CheckID(NewCell(0)));
        Assert.True(NewCell(1, true).CheckID(NewCell(0)));
        Assert.False(NewCell(0, true).CheckID(player));
        Assert.True(NewCell(-1, true).CheckID(NewCell(0)));
    }

    private static void Wall(float width, float height, float x, float y)
    {
        // The edge colliders are put on Scene.ObstacleLayer so path finding treats the box as a
        // wall.
        SpawnObstacles.SpawnRectEdges2D(Vector3.zero, width, height, x, y).layer = Scene.ObstacleLayer;
    }

    [Fact]
    public void PathFindingTurnsAsideAboutTheCellOrStops()
    {
        LevelManager level = Scene.Load(7);
        level.Restart();
        Cell cell = LevelTests.AddCell(level.units, 1, new Vector3(50, 50, 0));
        Host.Frame();
        cell.enabled = false;
        cell.movingToo = new Vector2(50, 60);
        // The target (50, 60) is straight up. The wall at y = 51 spanning x 49 to 51 blocks it,
        // and the wall at x = 49.4 closes the left, so the only turn left is right: positive x and
        // no y.
        Wall(0.2f, 4, 49.4f, 50);
        Wall(2, 0.2f, 50, 51);
        cell.MovePathFinding();
        Host.Frame();
        Vector2 velocity = cell.GetComponent<Rigidbody2D>().velocity;
        Assert.True(velocity.x > 0 && Mathf.Abs(velocity.y) < 1e-6f, velocity.ToString());

        // Walled on the right too, the cell has no way round, and its position and movingToo are
        // then asserted equal.
        Wall(0.2f, 4, 50.6f, 50);
        cell.MovePathFinding();
        Assert.Equal((Vector2)cell.transform.position, cell.movingToo);
    }

    [Fact]
    public void CellSteersBurnsAndRescalesWhileNeutralsFeedThemselves()
    {
        LevelManager level = Scene.Load(7);
        Cell neutral = level.units.cellFaction[0][0];
        float neutralGrowth = neutral.growth;
        level.units.RemoveCell(level.units.cellFaction[2][0]);
        Cell cell = LevelTests.AddCell(level.units, 2, new Vector3(-100, -100, 0));
        Host.Frame();
        cell.MoveTo(new Vector3(-90, -100, 0), false);
        Host.Frame();
        Vector2 velocity = cell.GetComponent<Rigidbody2D>().velocity;
        Assert.True(velocity.x > 0 && velocity.y == 0);
        // Growth starts at 100 and one moving frame costs 0.04, against 0.02 per frame in the
        // rivals test below.
        Assert.Equal(100 - 0.04f, cell.growth, 4);
        Assert.Equal(cell.Radius(), cell.transform.localScale.x, 3);
        // A neutral cell drops a nutrient every 3 s and, sitting on it, eats it at once.
        Assert.Equal(neutralGrowth, neutral.growth - 1);

        // A wander point past the map's edge is turned back into the map.
        cell.idleMovement = true;
        cell.transform.position = new Vector3(63.5f, -63.5f, 0);
        for (int i = 0; i < 50; i++)
        {
            cell.movingToo = cell.transform.position;
            cell.RandomMovement();
            Assert.InRange(cell.movingToo.x, -64, 64);
            Assert.InRange(cell.movingToo.y, -64, 64);
        }
    }

    [Fact]
    public void CellAtMinus100LeavesRemainsAndItsCountFalls()
    {
        LevelManager level = Scene.Load(7);
        Cell dying = level.units.cellFaction[2][0];
        Cell weak = level.units.cellFaction[2][1];
        // One frame's cost takes -99.99 past -100 and kills the cell, while -99.9 survives, so
        // faction 2 falls from five cells to four.
        dying.growth = -99.99f;
        weak.growth = -99.9f;
        Host.Frame();
        Assert.True(dying == null);
        Assert.False(weak == null);
        Assert.Equal("Faction 2: 4", level.drawHUD.text[2].text);
        Assert.Contains(Object.FindObjectsOfType<Nutrient>(), n => n.name == "Remains(Clone)");
    }

    [Fact]
    public void EatingANutrientGrowsTheCellAndPast100ItSplits()
    {
        LevelManager level = Scene.Load(7);
        Cell cell = level.units.cellFaction[2][0];
        // 0.48 fits 99.5 + 1 from the nutrient − 0.02 for the frame = 100.48. That is over 100, so
        // the cell splits, and both it and the new sixth cell hold 0.48.
        cell.growth = 99.5f;
        level.units.SpawnNutrient(0, cell.transform.position);
        Host.Frame();
        Assert.Equal(0.48f, cell.growth, 3);
        Assert.Equal("Faction 2: 6", level.drawHUD.text[2].text);
        Assert.Equal(0.48f, level.units.cellFaction[2][5].growth, 3);
    }

    [Fact]
    public void ReplicateSplitsOnceAt100OrMore()
    {
        LevelManager level = Scene.Load(7);
        Cell cell = level.units.cellFaction[2][0];
        // Below 100 nothing splits. One call splits only once however far past 100 growth is, so
        // 250 leaves 150.
        cell.growth = 99f;
        cell.Replicate();
        Assert.Equal(5, level.units.cellFaction[2].Count);
        cell.growth = 250f;
        cell.Replicate();
        Assert.Equal((150f, 6), (cell.growth, level.units.cellFaction[2].Count));
        cell.replicate = false;
        cell.Grow(1);
        Assert.Equal(6, level.units.cellFaction[2].Count);
    }

    [Fact]
    public void TouchingRivalsHitEachOtherOncePerCooldown()
    {
        LevelManager level = Scene.Load(7);
        level.Restart();
        Cell red = LevelTests.AddCell(level.units, 2, new Vector3(0, 0, 0));
        Cell blue = LevelTests.AddCell(level.units, 3, new Vector3(0.5f, 0, 0));
        Host.Frame();
        Assert.Equal(100 - 25 - 0.02f, red.growth, 3);
        Assert.Equal(100 - 25 - 0.02f, blue.growth, 3);
        // Two 25-point hits plus 152 frames × 0.02 = 3.04 give the asserted range, so exactly one
        // more hit landed in the 151 frames.
        for (int i = 0; i < 151; i++)
        {
            Host.Frame();
        }
        Assert.InRange(red.growth, 100 - 50 - 3.05f, 100 - 50 - 3f);
    }

    [Fact]
    public void BareCellHasItsPartsAndTakesItsTextureAtStart()
    {
        LevelManager level = Scene.Load(7);
        GameObject go = level.spawner.SpawnCell();
        object[] parts = { go.GetComponent<Cell>(), go.GetComponent<MeshFilter>(), go.GetComponent<CircleCollider2D>(), go.GetComponent<Rigidbody2D>(), go.GetComponent<AudioSource>() };
        Assert.All(parts, Assert.NotNull);
        Texture2D tex = new Texture2D(2, 2);
        go.GetComponent<TestingAnimations>().tex = tex;
        Host.Frame();
        Assert.Same(tex, go.GetComponent<MeshRenderer>().material.GetTexture("_MainTex"));
    }
}
