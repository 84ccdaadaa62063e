using System.Collections.Generic;

/// <summary>
/// A part of the map, hidden until the player first steps into it
/// </summary>
public class Room
{
    public List<Tile> Tiles = new List<Tile>();
    private bool active = false;

    /// <summary>
    /// Reveal the tiles and wake the creatures and props standing on them; only the first call acts
    /// </summary>
    public void ActivateRoom()
    {
        if (active)
        {
            return;
        }
        active = true;
        foreach (Tile t in Tiles)
        {
            AnimationManager.EnqueueAnimation(GameManager.Instance.Player, new AnimActivateTile(t));
            if (t.Creature != null)
            {
                t.Creature.Activate();
            }
            if (t.Prop != null)
            {
                t.Prop.Activate();
            }
        }
    }
}
