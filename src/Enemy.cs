using UnityEngine;

/// <summary>
/// Abstract class representing an active, but not actor-controlled Creature in the game
/// </summary>
public abstract class Enemy : Creature
{
    public int TurnOrder { get; protected set; }
    public bool Active { get; private set; }

    //Start it as false, make sure something happens to ensure this creature is in enemies list
    //If later deactivated, different subclasses can update it as appropriate
    public bool JustActivated;

    //Check if this character needs to do something before its turn, and calculate what that will be
    protected abstract void calculate_turn();
    public abstract void ExecuteTurn();

    public override void Init()
    {
        base.Init();
        TurnOrder = 0;
        spriteRenderer.color = new Color(1, 1, 1, 0); // At the beginning they should be invisible
    }

    public override void Activate()
    {
        base.Activate();
        Active = true;
        // Only activated enemies are added to GameManager and plan in StartTurn.
        GameManager.Instance.AddEnemy(this);
    }

    public override void StartTurn()
    {
        // Inactive enemies skip planning.
        if (!Active)
        {
            return;
        }
        calculate_turn();
    }

    public virtual void Die()
    {
        // The tile's creature slot is cleared at once, freeing it for movement before the death
        // animation removes the object.
        health -= health.Max;
        ((Walkable)Tile).Creature = null;
    }
    
    public override void Damage_Anim(int amount, Actor source)
    {
        base.Damage_Anim(amount, source);
        // The blink is queued first, so GetLastAnim in Death_Animation returns it and removal
        // waits for the blink.
        if (isDead())
        {
            Death_Animation();
        }
    }

    public override bool Damage(int amount, Actor source)
    {
        base.Damage(amount, source);
        if (isDead())
        {
            // Logical death is immediate; the GameObject goes only when the queued death animation
            // runs.
            Die();
        }
        return true;
    }

    public override bool CheckBeforeMove(Tile t)
    {
        if (!(t is Walkable))
        {
            return false;
        }
        if (!IsFlying && t is Pit)
        {
            return false;
        }
        // A tile holding the player counts as valid; any other creature blocks it.
        if (((Walkable)t).Creature != null)
        {
            if (((Walkable)t).Creature == GameManager.Instance.Player)
            {
                return true;
            }
            return false;
        }
        if (((Walkable)t).Prop != null)
        {
            if (((Walkable)t).Prop.IsBlocking())
            {
                return false;
            }
            // Walking enemies avoid armed fire traps unless they already stand on one.
            if (!IsFlying && ((Walkable)t).Prop is FireTrap && ((FireTrap)((Walkable)t).Prop).armed)
            {
                if (!(((Walkable)this.Tile).Prop is FireTrap) || !((FireTrap)((Walkable)this.Tile).Prop).armed)
                {
                    return false;
                }
            }
        }
        return true;
    }
    
    /// <summary>
    /// Stricter than CheckBeforeMove: blocked tiles fail, and pits return IsFlying early, skipping
    /// the prop checks.
    /// </summary>
    public override bool WillMoveOn(Tile tile)
    {
        if (!(tile is Walkable))
        {
            return false;
        }
        if (tile.IsBlocked(false))
        {
            return false;
        }
        if (tile is Pit)
        {
            return IsFlying;
        }
        if (((Walkable)tile).Prop != null)
        {
            if (((Walkable)tile).Prop.IsBlocking())
            {
                return false;
            }
            if (!IsFlying && ((Walkable)tile).Prop is FireTrap && ((FireTrap)((Walkable)tile).Prop).armed)
            {
                if (!(((Walkable)this.Tile).Prop is FireTrap) || !((FireTrap)((Walkable)this.Tile).Prop).armed)
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Anim to run when this Enemy dies
    /// </summary>
    public virtual void Death_Animation()
    {
        // Waits for this enemy's last animation, then removes it from GameManager and destroys it;
        // Destroy takes effect at the end of the frame.
        AnimationManager.EnqueueAnimation(this, new AnimFunction(this, () => { GameManager.Instance.RemoveCreature(this); Destroy(gameObject); }, AnimationManager.GetLastAnim(this)));
    }
}
