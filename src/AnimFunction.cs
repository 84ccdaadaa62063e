/*
 * Blocking animation that runs a callback once and finishes in the same update.
 */
using System;
using UnityEngine;

class AnimFunction : Anim
{
    private Action action;

    public AnimFunction(Actor actor, Action function, Anim prev = null) : base(actor, prev, true)
    {       
        action = function;
    }

    public override void Update(float deltaTime)
    {
        // Set before invoking, so the animation counts as done even while the action runs.
        isDone = true;
        action.Invoke();
    }
}
