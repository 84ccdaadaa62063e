/*
 * Tests for prop behaviour. Each test builds a small level through Play, starts it at the player's
 * first turn, and drives it with taps. It then checks positions, tile occupants, trap state and
 * the screen text. GameManager.Instance and the Play helpers are static, so every assertion reads
 * the host that the latest Play built.
 */
using UnityEngine;
using Xunit;

public class PropTests
{
    [Fact]
    public void BoulderMovesAheadOfThePlayerAndABlockedPushUsesNoTurn()
    {
        // The fire trap flips on every turn, so it tells whether a turn was used
        Play play = new Play(Play.Level("######\n#...F#\n#.B..#\n######", "<Boulder X=\"2\" Y=\"1\"/><FireTrap X=\"4\" Y=\"2\"/>")).Start();
        FireTrap trap = Play.Find<FireTrap>();
        Boulder boulder = Play.Find<Boulder>();
        // The first tap pushes the boulder from 2 to 3 with the player moving to 2, and the second
        // pushes it to 4 with the player at 3.
        play.Run("tap right", "tap right");
        Assert.Equal((4, 3), (boulder.X, Play.Player.X));
        Assert.Same(boulder, Play.At(4, 1).Prop);
        // The trap's state is saved now so the next assertion can tell whether the blocked push
        // used a turn.
        bool armed = trap.armed;

        // A wall stands beyond x 4, so this push is blocked, and the player, boulder and trap must
        // all stay as they were.
        play.Run("tap right");
        Assert.Equal((4, 3, armed), (boulder.X, Play.Player.X, trap.armed));
    }

    [Fact]
    public void SignOpensItsPanelAndClosingItHoldsInputBackForAMoment()
    {
        // The player starts at x 2, right beside the sign at 3.
        Play play = new Play(Play.Level("#####\n#..S#\n#####", "<Sign X=\"3\" Y=\"1\" Title=\"Hello\" Text=\"One\\nTwo\"/>", 2)).Start();
        play.Run("tap right");
        Assert.Contains("Hello\nOne\nTwo\n[Close]", play.Screen);
        Assert.Equal(2, Play.Player.X);

        Host.Click("Close");
        // A tap on the left of the screen just after closing would move the player to 1 if input
        // were not held back.
        Input.SetPointer(true, new Vector3(Screen.width / 4f, Screen.height / 2f));
        PlayerLoop.Step(0.02f);
        Input.SetPointer(false, Vector3.zero);
        PlayerLoop.Step(0.02f);
        Assert.Equal(2, Play.Player.X);
        // After the wait, the same left tap moves the player.
        play.Run("wait 1", "tap left");
        Assert.Equal(1, Play.Player.X);
    }

    [Fact]
    public void TilesAreBlockedByBlockingPropsAndByCreaturesOnlyWhenAsked()
    {
        Play play = new Play(Play.Level("#######\n#.....#\n#######", "<Statue X=\"2\" Y=\"1\" style=\"2\"/><Goblin X=\"3\" Y=\"1\" facing=\"3\"/><Stair X=\"4\" Y=\"1\" GoingDown=\"false\"/>")).Start();
        // The argument says whether creatures count, so the goblin at 3 blocks only when it is
        // true.
        Assert.Equal((true, true), (Play.At(2, 1).IsBlocked(true), Play.At(2, 1).IsBlocked(false)));
        Assert.Equal((true, false), (Play.At(3, 1).IsBlocked(true), Play.At(3, 1).IsBlocked(false)));
        Assert.Equal((false, true), (Play.At(4, 1).IsBlocked(true), Play.At(0, 1).IsBlocked(false)));
        // The statue at 2 stops the player at 1.
        play.Run("tap right");
        Assert.Equal(1, Play.Player.X);
    }

    [Fact]
    public void TeleporterShowsItsGhostBesideThePlayerAndMovesAWalkerToItsDestination()
    {
        Play play = new Play(Play.Level("#######\n#.....#\n#######", "<Teleporter X=\"3\" Y=\"1\" style=\"0\" destination_x=\"5\" destination_y=\"1\"/>")).Start();
        Assert.Contains("#### Play .... Tele .... .... ####", play.Screen);
        play.Run("tap right");
        // The lowercase mark at the destination x 5 appears once the player stands beside the
        // teleporter.
        Assert.Contains("#### .... Play Tele .... tele ####", play.Screen);

        play.Run("tap right");
        Assert.Equal(5, Play.Player.X);
        Assert.Equal((null, Play.Player), (Play.At(3, 1).Creature, Play.At(5, 1).Creature));
        Assert.Contains("#### .... .... Tele .... Play ####", play.Screen);
    }

    [Fact]
    public void FireTrapArmsEveryOtherTurnBurningWhoStandsOnItAndWalkersWaitWhileItIsArmed()
    {
        // The player starts on the trap, which arms at the first turn's end
        Play play = new Play(Play.Level("#####\n#...#\n#####", "<FireTrap X=\"1\" Y=\"1\" forScore=\"false\"/>")).Start();
        FireTrap trap = Play.Find<FireTrap>();
        Assert.Equal((true, 2), (trap.armed, Play.Player.health.Current));
        play.Run("tap right");
        Assert.False(trap.armed);
        play.Run("tap left");
        // The trap rearms and burns the player from 2 to 1, but with forScore false damageTaken
        // stays 0.
        Assert.Equal((true, 1, 0), (trap.armed, Play.Player.health.Current, GameManager.Instance.damageTaken));

        play = new Play(Play.Level("#######\n#.....#\n#######", "<FireTrap X=\"3\" Y=\"1\"/><Goblin X=\"5\" Y=\"1\" facing=\"3\"/>")).Start();
        Goblin goblin = Play.Find<Goblin>();
        play.Run("tap right");
        // The goblin facing left stays at 5 after one turn and reaches 4 only after two more.
        Assert.Equal(5, goblin.X);
        play.Run("tap left", "tap right");
        Assert.Equal(4, goblin.X);
    }
}
