/*
 * Covers level flow: rooms revealed as the player enters them, saved scores and progress after
 * each cleared level, the hand-over between player and enemy turns, and the Stat clamp. Levels
 * come as XML or Play.Level grids, and progress is read back through PlayerPrefs.
 */
using UnityEngine;
using Xunit;

public class LevelTests
{
    [Fact]
    public void OnlyTheEntranceShowsUntilThePlayerStepsIntoTheNextRoom()
    {
        Play play = new Play("<level startX=\"1\" startY=\"1\">\n<room x=\"0\" y=\"0\">\n#####\n#....\n#####\n</room>\n<room x=\"4\" y=\"0\">\n#####\n....#\n#####\n</room>\n<Goblin X=\"7\" Y=\"1\" facing=\"3\"/>\n</level>").Start();
        // Three taps bring the player from X 1 to X 4, the column both rooms share, and the screen
        // still holds only the first room's five columns with no creature active; one more tap
        // into X 5 adds the second room and the goblin.
        play.Run("tap right", "tap right", "tap right");
        Assert.EndsWith("#### #### #### #### ####\n#### .... .... .... Play\n#### #### #### #### ####", play.Screen);
        Assert.Empty(GameManager.Instance.creatures);

        play.Run("tap right");
        Assert.Contains(".... Play .... Gobl ####", play.Screen);
        Assert.Equal(new[] { Play.Find<Goblin>() }, GameManager.Instance.creatures);
    }

    [Fact]
    public void ClearingALevelSavesABetterScoreAndTheFurthestLevelAndTheLastEndsTheGame()
    {
        Play play = new Play(
            Play.Level("#######\n#.....#\n#######", "<Tick X=\"3\" Y=\"1\" facing=\"3\"/><Stair X=\"5\" Y=\"1\" GoingDown=\"true\"/>"),
            Play.Level("######\n#....#\n######", "<Tick X=\"3\" Y=\"1\" facing=\"3\"/><Toilet X=\"4\" Y=\"1\" GoingDown=\"true\"/>"));
        PlayerPrefs.SetInt(GameManager.SCORE_PREF + 0, 1);
        PlayerPrefs.SetInt(GameManager.SCORE_PREF + 1, 3);
        play.Start().Run("tap right", "tap right", "tap right", "tap right");
        Assert.Equal((2, 1), (PlayerPrefs.GetInt(GameManager.SCORE_PREF + 0), PlayerPrefs.GetInt("level")));
        Assert.Contains("[LoadPanel] 2 Test 2", play.Screen);

        play.Run("wait 1", "click Tap to start...", "tap right", "tap right", "tap right");
        // The second level's result leaves the saved 3 as it is, and the furthest-level pref stays
        // 1 because this is the last level, which opens the Restart and Exit buttons instead.
        Assert.Equal((3, 1, 1), (PlayerPrefs.GetInt(GameManager.SCORE_PREF + 1), PlayerPrefs.GetInt("level"), Play.Player.health.Current));
        Assert.Contains("[Restart]\n[Exit]", play.Screen);
        play.Run("click Restart");
        Assert.StartsWith("== main ==", play.Screen);
    }

    [Fact]
    public void TurnsPassFromThePlayerToTheEnemiesAndBack()
    {
        new Play(Play.Level("######\n#....#\n######")).Start();
        Assert.True(Play.Player.Input(Utils.Direction.RIGHT));
        Assert.Equal(GameManager.GameState.PlayerAnimations, GameManager.Instance.CurrentGameState);
        // While the move animates a second input is refused, so one move cannot stack on another.
        Assert.False(Play.Player.Input(Utils.Direction.RIGHT));
        while (GameManager.Instance.CurrentGameState == GameManager.GameState.PlayerAnimations)
        {
            PlayerLoop.Step(0.02f);
        }
        Assert.Equal(GameManager.GameState.EnemyAnimations, GameManager.Instance.CurrentGameState);
        PlayerLoop.Step(0.2f);
        Assert.Equal(GameManager.GameState.PlayerTurn, GameManager.Instance.CurrentGameState);
        Assert.Equal(2, Play.Player.X);
    }

    [Fact]
    public void StatStaysBetweenNoneAndItsMax()
    {
        Stat stat = new Stat(3);
        // Taking 5 from 3 gives 0, not -2, and adding 9 to 1 stops at the max of 3.
        stat -= 5;
        Assert.Equal(0, stat.Current);
        stat += 1;
        Assert.Equal(1, stat.Current);
        stat += 9;
        Assert.Equal(3, stat.Current);
    }
}
