using UnityEngine;

/// <summary>
/// A hole in the floor: a creature that doesn't fly falls in and dies
/// </summary>
public class Pit : Walkable
{
    public override Mover Creature
    {
        get
        {
            return base.Creature;
        }
        set
        {
            base.Creature = value;
            global::Creature fallen = value as global::Creature;
            if (fallen != null && !fallen.IsFlying)
            {
                int amount = fallen.health.Current;
                fallen.Damage(amount, fallen);
                fallen.Damage_Anim(amount, fallen);
            }
        }
    }
}
