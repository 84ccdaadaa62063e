/*
 * Blocking fade-in that raises the actor's sprite alpha from its value at construction until it
 * reaches 1.
 */
using UnityEngine;

public class AnimActivate : Anim {

    private SpriteRenderer spriteRenderer
    {
        get
        {
            return Actor.spriteRenderer;
        }
    }
    private Color c;

    public AnimActivate(Actor actor, Anim prev = null) : base(actor, prev, true)
    {
        c = spriteRenderer.color;
    }

    public override void Update(float deltaTime)
    {
        // Alpha rises 8 per second, so from 0 the fade ends after about 0.125 s.
        c.a += deltaTime * 8;
        spriteRenderer.color = c;
        if(c.a >= 1)
        {
            isDone = true;
        }
    }
}
