using UnityEngine;

/// <summary>
/// A floor tile, holding at most a Prop and a creature
/// </summary>
public class Walkable : Tile
{
    private Prop prop;
    private Mover creature;

    public override Prop Prop
    {
        get
        {
            return prop;
        }
        set
        {
            prop = value;
        }
    }

    /// <summary>
    /// The prop hears of a mover entering once the field is set (a stair, a teleporter or a fire
    /// trap acts on it), and of the mover that left when it is cleared
    /// </summary>
    public override Mover Creature
    {
        get
        {
            return creature;
        }
        set
        {
            Mover left = creature;
            creature = value;
            if (prop == null)
            {
                return;
            }
            if (value != null)
            {
                prop.OnEnter(value);
            }
            else if (left != null)
            {
                prop.OnExit(left);
            }
        }
    }

    /// <summary>
    /// Blocked by a blocking prop, and by a creature only when withCreatures is true
    /// </summary>
    public override bool IsBlocked(bool withCreatures)
    {
        return (prop != null && prop.IsBlocking()) || (withCreatures && creature != null);
    }
}
