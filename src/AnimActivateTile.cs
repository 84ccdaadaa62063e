/*
 * Fades in a tile's sprite the same way actors fade in; the player is passed as this animation's
 * Actor, since tiles are not actors.
 */
using UnityEngine;

public class AnimActivateTile : Anim {

    private SpriteRenderer sr;
    private Color c;

    public AnimActivateTile(Tile tile, Anim prev = null) : base(GameManager.Instance.Player, prev, true)
    {
        sr = tile.GetComponent<SpriteRenderer>();
        c = sr.color;
    }

    public override void Update(float deltaTime)
    {
        // Eight alpha units per second; the animation ends once alpha reaches 1.
        c.a += deltaTime * 8;
        sr.color = c;
        if (c.a >= 1)
        {
            isDone = true;
        }
    }
}
