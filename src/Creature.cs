using System.Xml;
using UnityEngine;

/// <summary>
/// Abstract class representing an active Actor in the game
/// </summary>
[RequireComponent(typeof(Animator))]
public abstract class Creature : Mover
{
    public Stat health;

    /// <summary>
    /// Anything that needs to happen when this creature's turn is starting
    /// </summary>
    public virtual void StartTurn()
    {

    }

    /// <summary>
    /// Deal damage to this Creature
    /// </summary>
    /// <param name="amount"></param>
    public override bool Damage(int amount, Actor source)
    {
        health -= amount;
        return true;
    }

    /// <summary>
    /// Heal this Creature
    /// </summary>
    /// <param name="amount"></param>
    public virtual void Heal(int amount)
    {
        health += amount;
    }
    public virtual void Heal_Anim(int amount, Actor source)
    {

    }

    /// <summary>
    /// Check if this Creature is dead
    /// </summary>
    /// <returns></returns>
    public bool isDead()
    {
        return health.Current == 0;
    }

    /// <summary>
    /// Animation blink
    /// </summary>
    /// <param name="amount"></param>
    /// <param name="source"></param>
    public override void Damage_Anim(int amount, Actor source)
    {
        // The blink waits for the source's last blocking animation, so it shows after the attack;
        // with none queued it starts at once.
        AnimationManager.EnqueueAnimation(this, new AnimBlink(this, AnimationManager.GetLastAnim(source)));
    }

    public override bool CanActuallyMoveHere(Tile t)
    {
        // Once the base check passes, t is cast to Walkable; any other Tile type would throw
        // InvalidCastException.
        if (base.CanActuallyMoveHere(t) && ((Walkable)t).Creature == null)
        {
            return true;
        }
        return false;
    }

    public override void LoadFromXml(ref XmlReader reader)
    {
        // The base call sets X and Y first, and the tile registration below depends on them.
        base.LoadFromXml(ref reader);
        ((Walkable)Utils.GetTileAt(X, Y)).Creature = this;
        // facing is stored as the enum's integer value.
        facing = (Utils.Direction)int.Parse(reader.GetAttribute("facing"));
    }
}
