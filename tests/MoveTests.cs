/*
 * Tests player movement through taps, swipes and holds, the camera following, pits, the pause and
 * game-over panels, and the input type kept in PlayerPrefs across a new Host.
 */
using UnityEngine;
using Xunit;

public class MoveTests
{
    [Fact]
    public void TapsAndSwipesMoveThePlayerAndTheCameraFollows()
    {
        Play play = new Play(Play.Level("#######\n#.....#\n#.....#\n#######")).Start();
        play.Run("tap right", "tap up");
        Assert.Equal((2, 2), (Play.Player.X, Play.Player.Y));
        Assert.Equal(2, Camera.main.transform.position.x, 2);
        Assert.Equal(2, Camera.main.transform.position.y, 2);

        // Selecting option 1 in the pause panel switches input to swipes, so the next tap leaves X
        // at 2 and the swipes then move the player.
        play.Run("click Pause", "select 1", "click Resume", "tap right");
        Assert.Equal(2, Play.Player.X);
        play.Run("swipe right", "swipe down");
        Assert.Equal((3, 1), (Play.Player.X, Play.Player.Y));

        // The choice is kept as a pref, which the example saves when it stops
        PlayerPrefs.Save();
        play.Host = new Host();
        play.Start();
        Assert.Equal(InputManager.InputType.Swipe, InputManager.Instance.inputType);
    }

    [Fact]
    public void AHeldTapStopsAtAPitWhereAFreshTapFallsInAndTheGameOverPanelRestartsWithFullHealth()
    {
        Play play = new Play(Play.Level("#######\n#...O.#\n#######")).Start();
        // Holding right moves the player on until X 3, the tile before the pit at X 4, without
        // falling in.
        play.Run("hold right 2");
        Assert.Equal(3, Play.Player.X);
        Assert.False(Play.Player.isDead());

        play.Run("tap right");
        Assert.True(Play.Player.isDead());
        Assert.Contains("(heart_empty)\n(heart_empty)\n(heart_empty)\n[Pause]\n[Restart]\n[Menu]\n[Exit]", play.Screen);

        play.Run("click Restart", "wait 1", "click Tap to start...");
        Assert.Equal((1, 3), (Play.Player.X, Play.Player.health.Current));
    }

    [Fact]
    public void PauseOpensInThePlayersTurnOnlyAndRestartsWithTheSameHealth()
    {
        Play play = new Play(Play.Level("######\n#..T.#\n######", "<Tick X=\"3\" Y=\"1\" facing=\"3\"/>"));
        play.Run("click Play", "click Pause");
        Assert.DoesNotContain("[Resume]", play.Screen);

        play.Run("click Tap to start...", "tap right", "click Pause");
        Assert.Equal(2, Play.Player.health.Current);
        Assert.Contains("<Tap>\n[Resume]\n[Restart]\n[Menu]\n[Exit]", play.Screen);
        play.Run("click Resume");
        Assert.DoesNotContain("[Resume]", play.Screen);

        // Restart brings the level back with the health the player had when pausing, 2 rather than
        // full, and the tick again.
        play.Run("click Pause", "click Restart", "wait 1", "click Tap to start...");
        Assert.Equal((1, 2), (Play.Player.X, Play.Player.health.Current));
        Assert.NotNull(Play.Find<Tick>());
        play.Run("tap right");
        Assert.Equal(2, Play.Player.X);

        play.Run("click Pause", "click Menu");
        Assert.StartsWith("== main ==", play.Screen);
        Assert.True(GameManager.Instance == null && Play.Find<Player>() == null);

        // Start reopens the level after the menu so that Exit can be checked from the pause panel.
        play.Start().Run("click Pause", "click Exit");
        Assert.True(Application.QuitRequested);
    }
}
