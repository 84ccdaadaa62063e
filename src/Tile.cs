using UnityEngine;

/// <summary>
/// A cell of the map. A plain Tile is a wall: always blocked, holding nothing
/// </summary>
[RequireComponent(typeof(SpriteRenderer))]
[RequireComponent(typeof(BoxCollider2D))]
public class Tile : MonoBehaviour
{
    public int X { get; private set; }
    public int Y { get; private set; }
    public Room Room { get; private set; }

    /// <summary>
    /// Path cost to reach this tile and the tile it was reached from, written by the Pathfinder
    /// </summary>
    public int Cost;
    public Tile CameFrom;

    public virtual Prop Prop
    {
        get
        {
            return null;
        }
        set
        {
        }
    }

    public virtual Mover Creature
    {
        get
        {
            return null;
        }
        set
        {
        }
    }

    public virtual bool IsBlocked(bool withCreatures)
    {
        return true;
    }

    /// <summary>
    /// Place the tile on the map, invisible until its room is activated
    /// </summary>
    public void Init(int x, int y, Room room)
    {
        X = x;
        Y = y;
        Room = room;
        room.Tiles.Add(this);
        transform.position = new Vector2(x, y);
        GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
    }
}
