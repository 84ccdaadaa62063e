// The example's console: starts the "main" scene, takes the commands of the design notes one a
// line, runs two seconds of frames after each and prints the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Host
{
    const int FramesPerSecond = 60;

    public static void Main(string[] args)
    {
        Host host = new Host();
        Console.WriteLine(host.Screen());
        string line;
        while (!Application.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            try
            {
                Console.WriteLine(host.Run(line));
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e);
            }
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Starts the engine afresh and plays the "main" scene for two seconds.
    /// </summary>
    public Host()
    {
        Scenes.Register();
        SceneManager.LoadScene("main");
        Frames(2, false, Centre);
    }

    static Vector3 Centre
    {
        get { return new Vector3(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f); }
    }

    /// <summary>
    /// Runs one command and two seconds of frames after it; returns what it says and the screen.
    /// </summary>
    public string Run(string command)
    {
        string[] words = command.Trim().Split(' ');
        string said = "";
        switch (words[0])
        {
            case "click":
                said = Click(command.Trim().Substring(5).Trim());
                break;
            case "tap":
            case "hold":
                // Pressed for a frame or the given time, then released where it was pressed
                Frames(words[0] == "tap" ? 1f / FramesPerSecond : float.Parse(words[2], CultureInfo.InvariantCulture), true, Towards(words[1]));
                Frames(1f / FramesPerSecond, false, Towards(words[1]));
                break;
            case "swipe":
                for (int i = 0; i <= 10; i++)
                {
                    Frames(1f / FramesPerSecond, true, Centre + (Towards(words[1]) - Centre) * (i / 10f));
                }
                Frames(1f / FramesPerSecond, false, Towards(words[1]));
                break;
            case "select":
                said = Select(int.Parse(words[1]));
                break;
            case "wait":
                Frames(float.Parse(words[1], CultureInfo.InvariantCulture), false, Centre);
                break;
            default:
                said = "unknown command: " + command + "\n";
                break;
        }
        Frames(2, false, Centre);
        return said + Screen();
    }

    /// <summary>
    /// A quarter screen from the centre in a direction.
    /// </summary>
    static Vector3 Towards(string direction)
    {
        float w = UnityEngine.Screen.width / 4f;
        float h = UnityEngine.Screen.height / 4f;
        switch (direction)
        {
            case "up": return Centre + new Vector3(0, h);
            case "down": return Centre + new Vector3(0, -h);
            case "left": return Centre + new Vector3(-w, 0);
            case "right": return Centre + new Vector3(w, 0);
        }
        throw new ArgumentException("no direction " + direction);
    }

    static void Frames(float seconds, bool pressed, Vector3 pointer)
    {
        for (int i = 0; i < Math.Round(seconds * FramesPerSecond) && !Application.QuitRequested; i++)
        {
            Input.SetPointer(pressed, pointer);
            PlayerLoop.Step(1f / FramesPerSecond);
        }
    }

    static List<GameObject> Active()
    {
        List<GameObject> all = new List<GameObject>();
        foreach (GameObject root in PlayerLoop.Roots())
        {
            AddActive(root, all);
        }
        return all;
    }

    static void AddActive(GameObject go, List<GameObject> all)
    {
        if (go.activeSelf)
        {
            all.Add(go);
            foreach (Transform child in go.transform)
            {
                AddActive(child.gameObject, all);
            }
        }
    }

    /// <summary>
    /// Clicks the active, interactable button whose name or one of whose child texts reads text.
    /// </summary>
    public static string Click(string text)
    {
        foreach (GameObject go in Active())
        {
            Button button = go.GetComponent<Button>();
            if (button != null && button.enabled && button.interactable && (go.name == text || Tokens(go).Contains(text)))
            {
                button.onClick.Invoke();
                return "";
            }
        }
        return "no button " + text + "\n";
    }

    static string Select(int option)
    {
        foreach (GameObject go in Active())
        {
            Dropdown dropdown = go.GetComponent<Dropdown>();
            if (dropdown != null && dropdown.enabled)
            {
                dropdown.value = option;
                return "";
            }
        }
        return "no dropdown\n";
    }

    /// <summary>
    /// What an object shows: a button as [name], a text's text, an image's sprite as (name), a
    /// dropdown's choice as &lt;text&gt;; null for nothing.
    /// </summary>
    static string Token(GameObject go)
    {
        Button button = go.GetComponent<Button>();
        Text text = go.GetComponent<Text>();
        Image image = go.GetComponent<Image>();
        Dropdown dropdown = go.GetComponent<Dropdown>();
        if (button != null && button.enabled)
        {
            return "[" + go.name + "]";
        }
        if (text != null && text.enabled && !string.IsNullOrEmpty(text.text))
        {
            return text.text.TrimEnd();
        }
        if (image != null && image.enabled && image.sprite != null)
        {
            return "(" + image.sprite.name + ")";
        }
        if (dropdown != null && dropdown.enabled && dropdown.options.Count > 0)
        {
            return "<" + dropdown.options[dropdown.value].text + ">";
        }
        return null;
    }

    /// <summary>
    /// What an object and its active children show.
    /// </summary>
    static List<string> Tokens(GameObject go)
    {
        List<string> tokens = new List<string>();
        if (Token(go) != null)
        {
            tokens.Add(Token(go));
        }
        foreach (Transform child in go.transform)
        {
            if (child.gameObject.activeSelf)
            {
                tokens.AddRange(Tokens(child.gameObject));
            }
        }
        return tokens;
    }

    /// <summary>
    /// The scene's name, its UI a line an element (a button with what it holds), then the board.
    /// </summary>
    public string Screen()
    {
        List<string> lines = new List<string> { "== " + SceneManager.GetActiveScene().name + " ==" };
        foreach (GameObject root in PlayerLoop.Roots())
        {
            AddUI(root, lines);
        }
        lines.AddRange(Board());
        return string.Join("\n", lines);
    }

    static void AddUI(GameObject go, List<string> lines)
    {
        if (!go.activeSelf)
        {
            return;
        }
        if (go.GetComponent<Button>() != null)
        {
            lines.Add(string.Join(" ", Tokens(go)));
            return;
        }
        if (Token(go) != null)
        {
            lines.Add(Token(go));
        }
        foreach (Transform child in go.transform)
        {
            AddUI(child.gameObject, lines);
        }
    }

    /// <summary>
    /// The visible tiles as #, . or O and over them the visible actors by the first letters of
    /// their class, a cell five characters wide; another sprite shows the class of the actor
    /// whose sprite it copies, in lower case.
    /// </summary>
    static List<string> Board()
    {
        Dictionary<(int, int), (int, string)> cells = new Dictionary<(int, int), (int, string)>();
        Dictionary<Sprite, string> copied = new Dictionary<Sprite, string>();
        List<(GameObject, Vector3)> others = new List<(GameObject, Vector3)>();
        foreach (GameObject go in Active())
        {
            SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
            if (sr == null || !sr.enabled || sr.color.a <= 0)
            {
                continue;
            }
            Tile tile = go.GetComponent<Tile>();
            Actor actor = go.GetComponent<Actor>();
            (int, int) at = (Mathf.RoundToInt(go.transform.position.x), Mathf.RoundToInt(go.transform.position.y));
            if (tile != null)
            {
                Put(cells, at, 0, new string(tile is Pit ? 'O' : tile is Walkable ? '.' : '#', 4));
            }
            else if (actor != null)
            {
                Put(cells, at, actor is Mover ? 3 : 1, Label(actor.GetType().Name));
                if (sr.sprite != null)
                {
                    copied[sr.sprite] = actor.GetType().Name.ToLower();
                }
            }
            else if (sr.sprite != null)
            {
                others.Add((go, go.transform.position));
            }
        }
        foreach ((GameObject go, Vector3 position) in others)
        {
            Sprite sprite = go.GetComponent<SpriteRenderer>().sprite;
            Put(cells, (Mathf.RoundToInt(position.x), Mathf.RoundToInt(position.y)), 2, Label(copied.ContainsKey(sprite) ? copied[sprite] : sprite.name));
        }

        List<string> rows = new List<string>();
        if (cells.Count == 0)
        {
            return rows;
        }
        int minX = int.MaxValue, maxX = int.MinValue, minY = int.MaxValue, maxY = int.MinValue;
        foreach ((int x, int y) in cells.Keys)
        {
            minX = Math.Min(minX, x);
            maxX = Math.Max(maxX, x);
            minY = Math.Min(minY, y);
            maxY = Math.Max(maxY, y);
        }
        for (int y = maxY; y >= minY; y--)
        {
            string row = "";
            for (int x = minX; x <= maxX; x++)
            {
                row += (cells.ContainsKey((x, y)) ? cells[(x, y)].Item2 : "    ") + " ";
            }
            rows.Add(row.TrimEnd());
        }
        return rows;
    }

    static void Put(Dictionary<(int, int), (int, string)> cells, (int, int) at, int layer, string label)
    {
        if (!cells.ContainsKey(at) || cells[at].Item1 < layer)
        {
            cells[at] = (layer, label);
        }
    }

    static string Label(string name)
    {
        return name.Length >= 4 ? name.Substring(0, 4) : name.PadRight(4);
    }
}
