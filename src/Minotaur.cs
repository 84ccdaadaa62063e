/*
 * One-health enemy that follows the map's path toward the player and shoves whatever it hits
 * instead of striking it in place.
 */
using UnityEngine;

public class Minotaur : Enemy
{
    private Tile step = null;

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
    }

    protected override void calculate_turn()
    {
        int cost;
        GameManager.Instance.Map.GetNextStep(Tile, GameManager.Instance.Player.Tile, this, out step, out cost);
        TurnOrder = cost;
    }

    /// <summary>
    /// Push without follow or knockback sends MoveTo into TrampleAttack. The target is damaged and
    /// slid one tile further if that tile accepts it, while the minotaur returns to its own tile; a
    /// non-movable prop rejects the attack outright.
    /// </summary>
    public override void SetAttackModifier(Actor a, ref bool push, ref bool follow, ref bool knockback)
    {
        knockback = false;
        follow = false;
        push = true;
    }

    public override void ExecuteTurn()
    {
        int cost;
        if(step!= null && !MoveTo(step.X, step.Y))
        { 
            if( GameManager.Instance.Map.GetNextStep(Tile, GameManager.Instance.Player.Tile, this, out step, out cost) && !MoveTo(step.X, step.Y))
            {
                FaceTowards(step.X, step.Y);
            }
        }
    }
}
