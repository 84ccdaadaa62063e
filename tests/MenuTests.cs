/*
 * Exercises the main menu scene through Play's click and wait commands: the version line, the
 * scrolling background, the Play, Quit and Levels buttons, and the load panel shown before a
 * level.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void MainMenuShowsTheVersionScrollsAndPlaysOrQuits()
    {
        Play play = new Play();
        Assert.Contains(File.ReadAllText(Path.Combine(Play.Shipped, "gitsha")).Trim(), play.Screen);
        Transform background = Play.Find<Scroller>().transform;
        float y = background.position.y;
        play.Run("wait 0.5");
        Assert.NotEqual(y, background.position.y);

        play.Run("click Play");
        Assert.StartsWith("== game ==", play.Screen);
        Assert.Contains("[LoadPanel] 1 The cellar", play.Screen);

        new Play().Run("click Quit");
        Assert.True(Application.QuitRequested);
    }

    [Fact]
    public void LevelPickerUnlocksUpToTheFurthestLevelAndShowsBestScores()
    {
        Play play = new Play();
        // The prefs are set before Levels is clicked, so the picker shows the second level
        // unlocked by a furthest-level pref of 1, two of three points for the first level's best
        // of 2, and the third level as ??? with no button.
        PlayerPrefs.SetInt("level", 1);
        PlayerPrefs.SetInt(GameManager.SCORE_PREF + 0, 2);
        play.Run("click Levels");
        Assert.Contains("[BigLevelButton(Clone)] 1 The cellar (ui_point_full) (ui_point_full) (ui_point_empty)\n", play.Screen);
        Assert.Contains("[BigLevelButton(Clone)] 2 Bones\n", play.Screen);
        Assert.Contains("[BigLevelButton(Clone)] 3 ???\n", play.Screen);
        Assert.StartsWith("no button 3", play.Run("click 3"));

        play.Run("click Back");
        Assert.Contains("[Play]", play.Screen);
        Assert.DoesNotContain("???", play.Screen);

        play.Run("click Levels", "click 2");
        Assert.Contains("[LoadPanel] 2 Bones", play.Screen);
    }

    [Fact]
    public void LoadPanelShowsTheLevelAndTappingRevealsItForThePlayersTurn()
    {
        Play play = new Play();
        play.Run("click Play");
        Assert.Contains("[LoadPanel] 1 The cellar Tap or swipe to move. Walk into a sign to read it. Tap to start...", play.Screen);
        Assert.DoesNotContain("####", play.Screen);

        // Tapping the load panel hides it, shows the grid with the player at X 1, and hands the
        // first turn to the player.
        play.Run("click Tap to start...");
        Assert.DoesNotContain("LoadPanel", play.Screen);
        Assert.Contains("#### Play .... .... .... .... ....\n", play.Screen);
        Assert.Equal(GameManager.GameState.PlayerTurn, GameManager.Instance.CurrentGameState);
    }
}
