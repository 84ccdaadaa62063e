using System;

/// <summary>
/// The same search as A*: the tiles nearer the target, by Manhattan distance, are searched first
/// </summary>
public class PathfinderA : Pathfinder
{
    protected override int Priority(Tile tile, Tile target)
    {
        return tile.Cost + Math.Abs(tile.X - target.X) + Math.Abs(tile.Y - target.Y);
    }
}
