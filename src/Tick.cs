/*
 * One-health enemy that always steps along the map's path toward the player and hurts itself each
 * time one of its attacks lands.
 */
using UnityEngine;

public class Tick : Enemy
{
    private Tile step = null;
    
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

    public override void ExecuteTurn()
    {


        if (step != null)
        {
            MoveTo(step.X, step.Y);
            
        }
    }


    public override bool Attack(int x, int y, Actor c)
    {
        // The self-damage applies only when the base attack landed, and is queued as an animation
        // right after it.
        if (base.Attack(x, y, c))
        {
            Damage(1, this);
            Damage_Anim(1, this);
            return true;
        }
        return false;
    }
}
