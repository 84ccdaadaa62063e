/*
 * Blocking animation that slides the actor's transform toward a fixed destination at a constant
 * speed in world units per second.
 */
using UnityEngine;

public class AnimMove : Anim {

    private Vector3 dest;
    private float sp;
    public Transform transform
    {
        get
        {
            return Actor.transform;
        }
    }

    public AnimMove(Actor actor, Vector3 destination, float speed, Anim prev = null) : base (actor, prev, true)
    {
        dest = destination;
        sp = speed;
    }

    public override void Update(float deltaTime)
    {
        // MoveTowards never overshoots, so exact equality with dest is eventually reached; e.g.
        // speed 4 covers one tile in 0.25 s.
        transform.position = Vector3.MoveTowards(transform.position, dest, deltaTime * sp);
        if(transform.position == dest)
        {
            isDone = true;
        }
    }
}
