using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;

/// <summary>
/// The level: its tiles by position, grouped in rooms, and the actors loaded on them
/// </summary>
public class Map : MonoBehaviour
{
    private Dictionary<(int, int), Tile> tiles = new Dictionary<(int, int), Tile>();

    /// <summary>
    /// The player's start tile; its room is the entrance
    /// </summary>
    public Walkable Start { get; private set; }
    public Room Entrance
    {
        get
        {
            return Start.Room;
        }
    }

    /// <summary>
    /// Shows the room the player stands in. Done here rather than when a tile is entered, because
    /// a Minotaur's push moves the player while GameManager iterates its enemies, and an
    /// animation's action runs while AnimationsQueue iterates its lists
    /// </summary>
    void Update()
    {
        GameManager.Instance.Player.Tile.Room.ActivateRoom();
    }

    /// <summary>
    /// Load a level: the rooms' tiles first, then one actor per element named after its class
    /// </summary>
    /// <param name="file">Path of the level under Resources, without extension</param>
    public void LoadFromXml(string file)
    {
        XmlReader reader = XmlReader.Create(new StringReader((Resources.Load(file) as TextAsset).text));
        List<Prop> props = new List<Prop>();
        reader.MoveToContent();
        int startX = int.Parse(reader.GetAttribute("startX"));
        int startY = int.Parse(reader.GetAttribute("startY"));
        reader.Read();
        while (!reader.EOF)
        {
            if (reader.NodeType != XmlNodeType.Element)
            {
                reader.Read();
            }
            else if (reader.Name == "room")
            {
                int x = int.Parse(reader.GetAttribute("x"));
                int y = int.Parse(reader.GetAttribute("y"));
                // Reading the content also moves past the room's end
                LoadRoom(x, y, reader.ReadElementContentAsString());
            }
            else
            {
                // The required components (SpriteRenderer, Animator) come with the actor
                Actor actor = (Actor)new GameObject(reader.Name).AddComponent(Type.GetType(reader.Name));
                actor.LoadFromXml(ref reader);
                actor.SetupSprite();
                actor.Init();
                if (actor is Prop)
                {
                    props.Add((Prop)actor);
                }
                reader.Read();
            }
        }
        reader.Close();

        foreach (Prop p in props)
        {
            p.PostLoad();
        }
        Start = (Walkable)GetTileAt(startX, startY);
    }

    /// <summary>
    /// Lay a room's tiles from its grid: '#' wall, '.' floor, 'O' pit, space no tile. The last row
    /// is at y, the first column at x; a cell laid by an earlier room stays with that room
    /// </summary>
    private void LoadRoom(int x, int y, string grid)
    {
        Room room = new Room();
        List<string> rows = new List<string>(grid.Replace("\r", "").Split('\n'));
        // The first and last lines hold only the element's indentation
        rows.RemoveAt(0);
        rows.RemoveAt(rows.Count - 1);
        for (int row = 0; row < rows.Count; row++)
        {
            for (int col = 0; col < rows[row].Length; col++)
            {
                int tileX = x + col;
                int tileY = y + rows.Count - 1 - row;
                char c = rows[row][col];
                if (c == ' ' || tiles.ContainsKey((tileX, tileY)))
                {
                    continue;
                }
                GameObject go = new GameObject("Tile");
                Tile tile = c == '#' ? go.AddComponent<Tile>() : c == 'O' ? go.AddComponent<Pit>() : go.AddComponent<Walkable>();
                tile.Init(tileX, tileY, room);
                tiles[(tileX, tileY)] = tile;
            }
        }
    }

    /// <summary>
    /// The tile at a position, null where there is none
    /// </summary>
    public Tile GetTileAt(int x, int y)
    {
        Tile tile;
        return tiles.TryGetValue((x, y), out tile) ? tile : null;
    }

    public bool GetNextStep(Tile start, Tile target, Mover mover, out Tile step, out int cost)
    {
        return new Pathfinder().GetNextStep(start, target, mover, out step, out cost);
    }

    /// <summary>
    /// The tiles in a line from start's neighbour in dir, up to the first that isn't Walkable or,
    /// when stopAtBlocking is true, is blocked by its prop. Creatures don't stop the line
    /// </summary>
    public List<Tile> GetTilesInDirection(Tile start, Utils.Direction dir, bool stopAtBlocking)
    {
        int dx = dir == Utils.Direction.RIGHT ? 1 : dir == Utils.Direction.LEFT ? -1 : 0;
        int dy = dir == Utils.Direction.UP ? 1 : dir == Utils.Direction.DOWN ? -1 : 0;
        List<Tile> line = new List<Tile>();
        Tile t = GetTileAt(start.X + dx, start.Y + dy);
        while (t is Walkable && !(stopAtBlocking && t.IsBlocked(false)))
        {
            line.Add(t);
            t = GetTileAt(t.X + dx, t.Y + dy);
        }
        return line;
    }
}
