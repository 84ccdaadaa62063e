/*
 * One-health enemy that plans its step toward the player with its own PathfinderA and falls back
 * to the map's pathfinder when that step fails.
 */
using UnityEngine;

public class Goblin : Enemy
{
    private Tile step = null;
    private Pathfinder pathFinder;

    protected override int CreatureCost
    {
        get
        {
            return 6;
        }
    }

    public override void Init()
    {
        base.Init();
        health = new Stat(1);
        pathFinder = new PathfinderA();

    }

    protected override void calculate_turn()
    {
        int cost;
        pathFinder.GetNextStep(Tile, GameManager.Instance.Player.Tile, this, out step, out cost);
        // The path cost becomes TurnOrder, so goblins closer to the player act earlier in the
        // sorted enemy turn.
        TurnOrder = cost;
    }

    /// <summary>
    /// If the planned move fails, it re-plans from its current tile; if that move fails too, the
    /// turn is spent only turning toward the step.
    /// </summary>
    public override void ExecuteTurn()
    {
        int cost;
        if (step != null && !MoveTo(step.X, step.Y))
        {
            if (GameManager.Instance.Map.GetNextStep(Tile, GameManager.Instance.Player.Tile, this, out step, out cost) && !MoveTo(step.X, step.Y))
            {
                FaceTowards(step.X, step.Y);
            }
        }
    }
}
