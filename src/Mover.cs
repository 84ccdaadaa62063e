/*
 * Grid actors that turn, step and attack are built on Mover. MoveTo decides between a plain
 * attack, a trample attack and a step onto an empty tile. Game state such as positions, tile
 * occupancy, facing and damage changes at once, while the matching visual moves are queued in
 * AnimationManager to play afterwards. GetNextTileCost gives per-step costs for pathfinding,
 * weighted by overridable step, turn and creature costs.
 */
using UnityEngine;

public abstract class Mover : Actor
{

    /// <summary>
    /// Animator integer parameter that receives the facing enum cast to int.
    /// </summary>
    static string DIRECTION_TRANSITION = "Direction";
    /// <summary>
    /// Speed of step and push animations; lunges use the faster ANIM_ATK_SPD.
    /// </summary>
    static float ANIM_MOV_SPD = 7f;
    static float ANIM_ATK_SPD = 9f;

    public Utils.Direction facing;
    protected Animator animator;

    /// <summary>
    /// StepCost, TurnCost and CreatureCost are the terms added by GetNextTileCost; subclasses
    /// override them to change routing preferences.
    /// </summary>
    protected virtual int StepCost
    {
        get
        {
            return 2;
        }
    }

    protected virtual int TurnCost
    {
        get
        {
            return 1;
        }
    }

    protected virtual int CreatureCost
    {
        get
        {
            return 2;
        }
    }

    protected virtual int DamageAmount
    {
        get
        {
            return 1;
        }
    }

    /// <summary>
    /// Flying movers are not penalised for pits or armed fire traps in GetNextTileCost.
    /// </summary>
    public virtual bool IsFlying
    {
        get
        {
            return false;
        }
    }

    public override void Init()
    {

        base.Init();
        animator = GetComponent<Animator>();
        animator.SetInteger(DIRECTION_TRANSITION, (int)facing);

    }

    /// <summary>
    /// Sets the sprite direction immediately; FaceTowards queues it so the turn plays in sequence
    /// with other animations.
    /// </summary>
    public void Face_Anim(Utils.Direction facing)
    {
        animator.SetInteger(DIRECTION_TRANSITION, (int)facing);
    }

    /// <summary>
    /// Example push target: an attacker at (2,3) hitting (3,3) gets RIGHT, so the target is pushed
    /// to (4,3). A prop that is not movable or cannot enter that tile makes the method return false
    /// before any damage. A creature that cannot be moved is still hit.
    /// </summary>
    public virtual bool TrampleAttack(int x, int y, Actor c, bool pushing, bool following, bool knockback)
    {
        if(knockback && !pushing)
        {
            Debug.Log("Ci siamo dimenticati di settare un push?");
        }
        int targetX = x;
        int targetY = y;
        bool actuallyMove = false;
        Tile targetTile = null;

        // The target's original tile is captured before anything moves, so a following attacker
        // can occupy it afterwards.
        Walkable nextMe = (Walkable)c.Tile;

        //se devo spingere
        if (pushing)
        {
            //vedo se mi posso amcommerte qui
            switch(Utils.getDirection(new Vector2(X,Y),new Vector2(x,y)))
            {
                case Utils.Direction.UP:
                    targetY++;
                    break;
                case Utils.Direction.RIGHT:
                    targetX++;
                    break;
                case Utils.Direction.DOWN:
                    targetY--;
                    break;
                case Utils.Direction.LEFT:
                    targetX--;
                    break;
            }
            targetTile = GameManager.Instance.Map.GetTileAt(targetX, targetY);
            actuallyMove = c.CanActuallyMoveHere(targetTile);
            if(c is Prop)
            {
                if(!((Prop)c).IsMovable() || !actuallyMove)
                {
                    return false;
                }
            }
        }


        //mi metto alla metà della creatura in due tempi
        Vector3 middle = new Vector3((x - X) * 0.5f + X, (y - Y) * 0.5f + Y);

        //me lo mangio
        c.Damage(DamageAmount, this);
        AnimMove attackMove = new AnimMove(this, middle, ANIM_ATK_SPD, null);
        AnimationManager.EnqueueAnimation(this, attackMove);
        c.Damage_Anim(DamageAmount, this);
        bool isDead = (c is Creature) && ((Creature)c).isDead();

        //se spingo e non è morto provo a spingere il mostro nella casella selezionata
        if (pushing && !isDead)
        {
            if (actuallyMove)
            {
                AnimationManager.EnqueueAnimation(c, new AnimMove(c, new Vector3(targetX, targetY, 0f), ANIM_MOV_SPD, attackMove));
                // Tile occupancy is moved from the old tile to the new one before SetPosition,
                // keeping tile references and actor coordinates consistent.
                if (c is Creature)
                {
                    ((Walkable)c.Tile).Creature = null;
                    ((Walkable)targetTile).Creature = (Creature)c;
                } else if (c is Prop)
                {
                    ((Walkable)c.Tile).Prop = null;
                    ((Walkable)targetTile).Prop = (Prop)c;
                }

                c.SetPosition(targetX, targetY);
            } else if(knockback)
            {
                //posso solo spingere di una casella


                Vector3 middleKnock = new Vector3((targetX - c.X) * 0.5f + c.X, (targetY - c.Y) * 0.5f + c.Y);

                //me lo mangio
                c.Damage(DamageAmount, this);
                AnimMove knockAnim = new AnimMove(c, middleKnock, ANIM_ATK_SPD, attackMove);
                AnimationManager.EnqueueAnimation(this, knockAnim);
                c.Damage_Anim(DamageAmount, c);
                AnimationManager.EnqueueAnimation(c, new AnimMove(c, new Vector3(c.X, c.Y, 0f), ANIM_ATK_SPD, knockAnim));

                // Death is rechecked because of the second hit.
                isDead = (c is Creature) && ((Creature)c).isDead();
            }
        }


        //ora se follow mi sposto nella tua casa
        if (following && (isDead || (pushing && actuallyMove)))
        {
            ((Walkable)this.Tile).Creature = null;
            SetPosition(x, y);
            nextMe.Creature = this;

            AnimationManager.EnqueueAnimation(this, new AnimMove(this, new Vector3(x, y, 0f), ANIM_MOV_SPD, attackMove));
        }
        //ora vado alla casella iniziale
        else
        {
            AnimationManager.EnqueueAnimation(this, new AnimMove(this, new Vector3(X, Y, 0f), ANIM_MOV_SPD, attackMove));
        }

        return true;
    }

    /// <summary>
    /// If Damage returns false nothing is animated and false is returned, so the caller treats the
    /// action as not done. For the player, camera following is switched off before the lunge.
    /// </summary>
    public virtual bool Attack(int x, int y, Actor c)
    {
        Vector3 middle = new Vector3((x - X) * 0.5f + X, (y - Y) * 0.5f + Y);

        if (!c.Damage(DamageAmount, this))
            return false;
        AnimFunction camFollow = null;
        if (this is Player)
        {
            camFollow = new AnimFunction(this, delegate
            {
                Camera.main.GetComponent<CameraController>().follow = false;
            }, null);
            AnimationManager.EnqueueAnimation(this, camFollow);
        }
        AnimMove move = new AnimMove(this, middle, ANIM_ATK_SPD, camFollow);

        AnimationManager.EnqueueAnimation(this, move);

        c.Damage_Anim(DamageAmount, this);

        AnimationManager.EnqueueAnimation(this, new AnimMove(this, new Vector3(X, Y, 0f), ANIM_ATK_SPD, move));

        return true;
    }

    public virtual void FaceTowards(int x, int y)
    {
        FaceTowards(Utils.getDirection(new Vector2(X, Y), new Vector2(x, y)));
    }

    /// <summary>
    /// facing changes at once, which GetNextTileCost and Skeleton's facing checks read, while the
    /// sprite change waits in the queue.
    /// </summary>
    public virtual void FaceTowards(Utils.Direction dir)
    {
        facing = dir;
        AnimationManager.EnqueueAnimation(this, new AnimFunction(this, delegate {
            Face_Anim(facing);
        }, null));
    }

    /// <summary>
    /// Leaving push, follow and knockback false makes MoveTo use a plain Attack.
    /// </summary>
    public virtual void SetAttackModifier(Actor a, ref bool push, ref bool follow, ref bool knockback)
    {
        //Default is attack
    }

    public abstract bool CheckBeforeMove(Tile t);

    public abstract bool WillMoveOn(Tile tile);

    /// <summary>
    /// Returns true only when an attack landed or a step was taken. It returns false if
    /// CheckBeforeMove rejects the tile, the tile is not Walkable, or it is blocked with no
    /// attackable prop. A creature on the tile takes precedence over a prop.
    /// </summary>
    public virtual bool MoveTo(int x, int y)
    {
        Tile destTile = GameManager.Instance.Map.GetTileAt(x, y);

        if (!CheckBeforeMove(destTile))
            return false;

        bool push = false;
        bool follow = false;
        bool knockback = false;

        //se è un walkable forse è vuoto
        if (destTile is Walkable)
        {
            Walkable toWalk = (Walkable)destTile;
            //mi giro sempre
            FaceTowards(x, y);
            //se c'è qualcosa mi specializzo giusto giusto
            if (toWalk.Creature != null)
            {
                SetAttackModifier(toWalk.Creature, ref push, ref follow, ref knockback);

                if(push || follow)
                {
                    return TrampleAttack(x, y, toWalk.Creature, push, follow, knockback);
                } else
                return Attack(x, y, toWalk.Creature);
            }
            //altrimenti se c'è un prop vedo
            else if (toWalk.IsBlocked(true))
            {
                if (toWalk.Prop != null && toWalk.Prop.IsAttackable())
                {
                    SetAttackModifier(toWalk.Prop, ref push, ref follow, ref knockback);

                    if (push || follow)
                    {
                        return TrampleAttack(x, y, toWalk.Prop, push, follow, knockback);
                    }
                    else
                        return Attack(x, y, toWalk.Prop);
                }
            }
            else
            {
                ((Walkable)GameManager.Instance.Map.GetTileAt(X, Y)).Creature = null; //Droppo il riferimento

                // Outside attacks, camera following is switched back on before the step animation
                // plays.
                SetPosition(x, y);
                AnimFunction camFollow = new AnimFunction(this, delegate
                {
                    Camera.main.GetComponent<CameraController>().follow = true;
                }, null);

                AnimationManager.EnqueueAnimation(this, camFollow);
                AnimationManager.EnqueueAnimation(this, new AnimMove(this, new Vector3(x, y, 0f), ANIM_ATK_SPD, camFollow));

                toWalk.Creature = this;

                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Cost builds on from.Cost. A mover facing RIGHT on its own tile with cost 0, stepping up onto
    /// an empty tile, pays 0 + 2 + 1 = 3; another creature there that is not the target adds 2
    /// more. The 1000 penalty steers paths around blocking props, and for non-flyers also around
    /// armed fire traps and pits.
    /// </summary>
    public virtual int GetNextTileCost(Tile next, Tile from, Tile target)
    {
        int cost = from.Cost + StepCost;
        if (((Walkable)next).Creature != null && next != target)
        {
            cost += CreatureCost;
        }


        Utils.Direction fromDir = facing;
        // On the first step there is no CameFrom chain, so the mover's current facing stands in
        // for the incoming direction.
        if (from != Tile)
        {
            fromDir = Utils.GetDirection(from.CameFrom, from);
        }
        Utils.Direction nextDir = Utils.GetDirection(from, next);
        if (nextDir != fromDir)
        {
            cost += TurnCost;
        }

        Prop nextProp = ((Walkable)next).Prop;
        if (nextProp != null)
        {
            if (nextProp.IsBlocking() || (!IsFlying && nextProp is FireTrap && ((FireTrap)nextProp).armed))
            {
                cost += 1000;
            }
        }

        if (!IsFlying && next is Pit)
        {
            cost += 1000;
        }
        return cost;
    }
}
