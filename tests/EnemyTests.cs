/*
 * Checks each enemy kind's turn behaviour by building small levels from a text grid and creature
 * elements, playing taps through Play and then asserting on positions, health, the text screen and
 * the map's path queries. Grid rows are written top first while Y counts up from the bottom row,
 * so in the second test (2,2) lies on the row "#....#" and the row "#.##.#" is Y 1.
 */
using UnityEngine;
using Xunit;

public class EnemyTests
{
    [Fact]
    public void WalkingIntoAnEnemyAttacksItAndItsHitsDropTheHearts()
    {
        Play play = new Play(Play.Level("#####\n#...#\n#####", "<Goblin X=\"3\" Y=\"1\" facing=\"3\"/>")).Start();
        play.Run("tap right");
        Assert.Contains("(heart_full)\n(heart_full)\n(heart_empty)", play.Screen);
        play.Run("tap right");
        // The second tap finishes the goblin: it leaves both the scene and GameManager's creature
        // list, and the player's X stays 2, so walking into it struck instead of moving.
        Assert.Null(Play.Find<Goblin>());
        Assert.Empty(GameManager.Instance.creatures);
        Assert.Equal(2, Play.Player.X);
    }

    [Fact]
    public void GoblinAndSkeletonGoRoundAWallAndTheSkeletonTurnsBeforeItWalks()
    {
        string grid = "######\n#....#\n#.##.#\n######";
        Play play = new Play(Play.Level(grid, "<Goblin X=\"4\" Y=\"1\" facing=\"3\"/>")).Start();
        Goblin goblin = Play.Find<Goblin>();
        // Row Y 1 is walled at X 2 and 3, so from (4,1) the goblin's way west lies over row Y 2,
        // where it stands at (2,2) after three turns.
        play.Run("tap up", "tap down", "tap up");
        Assert.Equal((2, 2), (goblin.X, goblin.Y));

        play = new Play(Play.Level(grid, "<Skeleton X=\"4\" Y=\"1\" facing=\"3\"/>")).Start();
        Skeleton skeleton = Play.Find<Skeleton>();
        // The skeleton's first turn only turns it UP in place at (4,1); the step to (4,2) comes a
        // turn later.
        play.Run("tap up");
        Assert.Equal((4, 1, Utils.Direction.UP), (skeleton.X, skeleton.Y, skeleton.facing));
        play.Run("tap down");
        Assert.Equal((4, 2), (skeleton.X, skeleton.Y));
    }

    [Fact]
    public void ABatCrossesAPitWhileAGoblinWithNoWayStaysPut()
    {
        // Column X 3 is pit on both floor rows, cutting off the right side where both creatures
        // start; the goblin keeps (5,2) while the bat ends its two turns over the pit at (3,1),
        // alive.
        Play play = new Play(Play.Level("#######\n#..O..#\n#..O..#\n#######", "<Bat X=\"5\" Y=\"1\" facing=\"3\"/><Goblin X=\"5\" Y=\"2\" facing=\"3\"/>")).Start();
        play.Run("tap up", "tap down");
        Bat bat = Play.Find<Bat>();
        Assert.Equal((3, 1, false), (bat.X, bat.Y, bat.isDead()));
        Assert.Equal((5, 2), (Play.Find<Goblin>().X, Play.Find<Goblin>().Y));
    }

    [Fact]
    public void MinotaurPushesThePlayerBackAndATickDiesWhenItsBiteLands()
    {
        Play play = new Play(Play.Level("#######\n#.....#\n#######", "<Minotaur X=\"4\" Y=\"1\" facing=\"3\"/>", 2)).Start();
        play.Run("tap right");
        Assert.Equal((2, 2), (Play.Player.X, Play.Player.health.Current));
        Assert.Equal(4, Play.Find<Minotaur>().X);

        play = new Play(Play.Level("#####\n#...#\n#####", "<Tick X=\"3\" Y=\"1\" facing=\"3\"/>")).Start();
        play.Run("tap right");
        Assert.Equal(2, Play.Player.health.Current);
        Assert.Null(Play.Find<Tick>());
    }

    [Fact]
    public void BeholderFiresAlongItsFacingEveryOtherTurnAndTurnsByItsSequence()
    {
        Play play = new Play(Play.Level("#######\n#.....#\n#.....#\n#######", "<Beholder X=\"5\" Y=\"1\" facing=\"3\" sequence=\"0\"/><Statue X=\"3\" Y=\"2\" style=\"0\"/>", 1, 2)).Start();
        play.Run("tap down");
        Assert.Equal(2, Play.Player.health.Current);
        Assert.Null(Play.Find<Particle>());
        play.Run("tap up");
        Assert.Equal(Utils.Direction.UP, Play.Find<Beholder>().facing);
        play.Run("tap down");
        Assert.Equal(2, Play.Player.health.Current);

        // The laser's line stops at the statue's tile and goes through creatures
        Assert.Equal(new[] { Play.At(4, 2) }, GameManager.Instance.Map.GetTilesInDirection(Play.At(5, 2), Utils.Direction.LEFT, true));
        // Row Y 1 holds no statue, so from (5,1) the line runs over all four floor tiles, X 4 down
        // to X 1, before the wall.
        Assert.Equal(4, GameManager.Instance.Map.GetTilesInDirection(Play.At(5, 1), Utils.Direction.LEFT, true).Count);

        // A sequence of anything but 0 and 1 stops the level from loading
        Assert.ThrowsAny<System.Exception>(() => new Play(Play.Level("####\n#..#\n####", "<Beholder X=\"2\" Y=\"1\" facing=\"3\" sequence=\"02\"/>")).Run("click Play"));
    }

    [Fact]
    public void PathsPriceStepsTurnsAndCreaturesByTheMoverAndAnUnreachableTargetHasNoStep()
    {
        new Play(Play.Level("########\n#....#.#\n#....###\n########", "<Skeleton X=\"4\" Y=\"1\" facing=\"3\"/><Goblin X=\"3\" Y=\"1\" facing=\"3\"/><Tick X=\"6\" Y=\"2\" facing=\"3\"/>", 1, 2)).Start();
        Tile step;
        int cost;
        // Round the goblin: a turn up (2+3), a turn left (2+3), two steps on (2+2): 14, less than 15 through it
        Skeleton skeleton = Play.Find<Skeleton>();
        Assert.True(GameManager.Instance.Map.GetNextStep(skeleton.Tile, Play.Player.Tile, skeleton, out step, out cost));
        Assert.Equal((Play.At(4, 2), 14), (step, cost));
        Goblin goblin = Play.Find<Goblin>();
        // PathfinderA, called on its own here, prices the goblin's route at 7 against the
        // skeleton's 14 on the same map.
        Assert.True(new PathfinderA().GetNextStep(goblin.Tile, Play.Player.Tile, goblin, out step, out cost));
        Assert.Equal((Play.At(2, 1), 7), (step, cost));

        Tick tick = Play.Find<Tick>();
        // The tick at (6,2) has walls at (5,2), (7,2), (6,1) and (6,3), so no path exists, and the
        // call gives false, a null step and int.MaxValue.
        Assert.False(GameManager.Instance.Map.GetNextStep(tick.Tile, Play.Player.Tile, tick, out step, out cost));
        Assert.Equal((null, int.MaxValue), (step, cost));
    }
}
