/*
 * Flying enemy with one hit point that chases the player. calculate_turn plans the next step
 * toward the player's tile and uses that path cost as TurnOrder. ExecuteTurn tries the planned
 * step; if the move fails, it asks for a fresh step once and, if that also fails, only turns to
 * face it.
 */
using UnityEngine;

public class Bat : Enemy
{
    private Tile step;

    protected override int TurnCost
    {
        get
        {
            return 0; // Move instantly
        }
    }

    public override bool IsFlying
    {
        get
        {
            return true;
        }
    }

    public override void Init()
    {
        base.Init();
        health = new Stat(1);
    }

    protected override void calculate_turn()
    {
        int cost;
        GameManager.Instance.Map.GetNextStep(this.Tile, GameManager.Instance.Player.Tile, this, out step, out cost);
        TurnOrder = cost;
    }

    public override void ExecuteTurn()
    {
        int cost;
        // Nothing happens when no step was planned; the retry runs only when the planned move
        // fails.
        if (step != null && !MoveTo(step.X, step.Y))
        {
            if (GameManager.Instance.Map.GetNextStep(this.Tile, GameManager.Instance.Player.Tile, this, out step, out cost))
            {
                if (!MoveTo(step.X, step.Y))
                {
                    FaceTowards(step.X, step.Y);
                }
            }
        }
    }
}
