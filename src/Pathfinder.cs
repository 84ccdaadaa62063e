using System.Collections.Generic;

/// <summary>
/// Cheapest-path search over the map, priced by the mover that walks it
/// </summary>
public class Pathfinder
{
    /// <summary>
    /// Finds the cheapest path from start to target. Without one, step is null and cost is
    /// int.MaxValue, so the mover does nothing and acts last
    /// </summary>
    /// <param name="step">The first tile after start on the path</param>
    /// <param name="cost">The target's cost</param>
    public bool GetNextStep(Tile start, Tile target, Mover mover, out Tile step, out int cost)
    {
        Map map = GameManager.Instance.Map;
        List<Tile> open = new List<Tile> { start };
        HashSet<Tile> reached = new HashSet<Tile> { start };
        HashSet<Tile> closed = new HashSet<Tile>();
        start.Cost = 0;
        start.CameFrom = null;

        while (open.Count > 0)
        {
            Tile current = open[0];
            foreach (Tile t in open)
            {
                if (Priority(t, target) < Priority(current, target))
                {
                    current = t;
                }
            }
            if (current == target)
            {
                step = target;
                while (step.CameFrom != start)
                {
                    step = step.CameFrom;
                }
                cost = target.Cost;
                return true;
            }
            open.Remove(current);
            closed.Add(current);

            Tile[] neighbours = { map.GetTileAt(current.X, current.Y + 1), map.GetTileAt(current.X + 1, current.Y), map.GetTileAt(current.X, current.Y - 1), map.GetTileAt(current.X - 1, current.Y) };
            foreach (Tile next in neighbours)
            {
                if (next == null || closed.Contains(next) || !mover.WillMoveOn(next))
                {
                    continue;
                }
                int nextCost = mover.GetNextTileCost(next, current, target);
                if (reached.Add(next) || nextCost < next.Cost)
                {
                    next.Cost = nextCost;
                    next.CameFrom = current;
                    if (!open.Contains(next))
                    {
                        open.Add(next);
                    }
                }
            }
        }

        step = null;
        cost = int.MaxValue;
        return false;
    }

    /// <summary>
    /// The open tile with the lowest priority is searched next
    /// </summary>
    protected virtual int Priority(Tile tile, Tile target)
    {
        return tile.Cost;
    }
}
