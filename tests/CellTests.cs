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
        Wall(0.2f, 4, 49.4f, 50);
        Wall(2, 0.2f, 50, 51);
        cell.MovePathFinding();
        Host.Frame();
        Vector2 velocity = cell.GetComponent<Rigidbody2D>().velocity;
        Assert.True(velocity.x > 0 && Mathf.Abs(velocity.y) < 1e-6f, velocity.ToString());

        Wall(0.2f, 4, 50.6f, 50);
        cell.MovePathFinding();
        Assert.Equal((Vector2)cell.transform.position, cell.movingToo);
    }
}
