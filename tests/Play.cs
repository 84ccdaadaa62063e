// Test helper: the example's host, with a prefs file of the test's own and, when given, levels of
// its own in place of the shipped ones.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Play
{
    public static readonly string Shipped = Path.Combine(AppContext.BaseDirectory, "Resources");

    public Host Host;
    public string Screen;

    /// <summary>
    /// A fresh host on the main menu; each level given is a level file's text, named "Test N".
    /// </summary>
    public Play(params string[] levels)
    {
        string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(dir);
        PlayerPrefs.Path = Path.Combine(dir, "PlayerPrefs.txt");
        Resources.Root = Shipped;
        if (levels.Length > 0)
        {
            Resources.Root = Path.Combine(dir, "Resources");
            foreach (string file in Directory.GetFiles(Shipped, "*", SearchOption.AllDirectories))
            {
                string copy = Path.Combine(Resources.Root, Path.GetRelativePath(Shipped, file));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            string order = "<levels>\n";
            for (int i = 0; i < levels.Length; i++)
            {
                File.WriteAllText(Path.Combine(Resources.Root, "Levels", "test" + i + ".xml"), levels[i]);
                order += "<level file=\"Levels/test" + i + "\" name=\"Test " + (i + 1) + "\" tip=\"Tip\" checkpoint=\"false\"/>\n";
            }
            File.WriteAllText(Path.Combine(Resources.Root, "LevelOrder.xml"), order + "</levels>");
        }
        Host = new Host();
        Screen = Host.Screen();
    }

    /// <summary>
    /// A level of one room at 0,0 from its grid, rows top to bottom, and its actors' elements.
    /// </summary>
    public static string Level(string grid, string actors = "", int startX = 1, int startY = 1)
    {
        return "<level startX=\"" + startX + "\" startY=\"" + startY + "\">\n<room x=\"0\" y=\"0\">\n" + grid + "\n</room>\n" + actors + "\n</level>";
    }

    public string Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Screen = Host.Run(command);
        }
        return Screen;
    }

    /// <summary>
    /// Plays the first level from the menu up to the player's first turn.
    /// </summary>
    public Play Start()
    {
        Run("click Play", "click Tap to start...");
        Assert.Equal(GameManager.GameState.PlayerTurn, GameManager.Instance.CurrentGameState);
        return this;
    }

    public static Player Player
    {
        get { return GameManager.Instance.Player; }
    }

    public static T Find<T>() where T : Component
    {
        foreach (GameObject go in PlayerLoop.Roots())
        {
            T found = go.GetComponent<T>();
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    public static Tile At(int x, int y)
    {
        return GameManager.Instance.Map.GetTileAt(x, y);
    }
}
