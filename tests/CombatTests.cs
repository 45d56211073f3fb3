using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene for the process, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CombatTests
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
}
