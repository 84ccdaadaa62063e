/*
 * Blocking animation that swaps the actor's sprite in one update, so the change waits behind
 * earlier animations for the same actor.
 */
using UnityEngine;

public class AnimSwapSprite : Anim
{
    private Sprite sprite;

    public AnimSwapSprite(Actor actor, Sprite s, Anim prev = null) : base(actor, prev, true)
    {
        sprite = s;
    }

    public override void Update(float deltaTime)
    {        
        Actor.spriteRenderer.sprite = sprite;
        isDone = true;
    }
}
