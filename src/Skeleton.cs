/*
 * One-health enemy that needs a whole turn to change facing: it moves only when already facing its
 * planned step and otherwise spends the turn turning. TurnCost 3 makes paths with fewer turns
 * cheaper, and CreatureCost 4 penalises routes through other creatures more than the default.
 */
using UnityEngine;

public class Skeleton : Enemy
{
    private Tile step = null;

    protected override int TurnCost
    {
        get
        {
            return 3;
        }
    }

    protected override int CreatureCost
    {
        get
        {
            return 4;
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
        // Path cost sets TurnOrder, so cheaper routes act first.
        TurnOrder = cost;
    }

    public override void ExecuteTurn()
    {   
        if(step!= null)
        {
            Utils.Direction d = Utils.getDirection(new Vector2(X,Y), new Vector2(step.X, step.Y));
             
            //mi giro nella direzione dell'obbiettivo
            if (facing == d)
            {
                int cost;
                // After a failed move it re-plans; it moves only if the new step lies in its
                // current facing, otherwise it turns toward it, so a single turn never includes
                // both a turn and a move.
                if (!MoveTo(step.X, step.Y))
                {
                    if (GameManager.Instance.Map.GetNextStep(Tile, GameManager.Instance.Player.Tile, this, out step, out cost))
                    {
                        d = Utils.getDirection(new Vector2(X, Y), new Vector2(step.X, step.Y));
                        if(facing == d)
                        {
                            MoveTo(step.X, step.Y);
                        }else
                        {
                            FaceTowards(step.X, step.Y);
                        }
                        
                    }
                }
            } else
            {
                FaceTowards(step.X, step.Y);
            }
        }
    }
}
