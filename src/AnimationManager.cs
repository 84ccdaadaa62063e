using System;
using System.Collections.Generic;
using UnityEngine;

public static class AnimationManager {

    /// <summary>
    /// Blocking animations live here. Only this queue feeds HasPendingAnimations and GetLastAnim.
    /// </summary>
    private static AnimationsQueue animationQueue = new AnimationsQueue();
    /// <summary>
    /// Non-blocking animations are stepped separately by UpdateNotBlocking and never count as
    /// pending.
    /// </summary>
    private static AnimationsQueue notBlockingQueue = new AnimationsQueue();

    /// <summary>
    /// Add an animation and its enqueue it to the right queue
    /// </summary>
    /// <param name="actor"></param>
    /// <param name="a"></param>
    public static void EnqueueAnimation(Actor actor, Anim a)
    {
        if (a.Blocking)
        {
            if (!animationQueue.ContainsKey(actor))
            {
                animationQueue.Add(actor, new List<Anim>());
            }
            animationQueue[actor].Add(a);
        }
        else
        {
            // A non-blocking animation without Prev is tied to the actor's last blocking
            // animation, or to a new AnimDummy.
            if(a.Prev == null)
            {
                FixMissingPrev(actor, a);               
            }
            if (!notBlockingQueue.ContainsKey(actor))
            {
                notBlockingQueue.Add(actor, new List<Anim>());
            }
            notBlockingQueue[actor].Add(a);
        }
    }

    /// <summary>
    /// If an animation does not have a previous animation which must be done before it starts, it checkes if there's already an animation on that actor and set it as prev.
    /// If there isn't any, it creates a new AnimDummy and sets it as the prev
    /// </summary>
    /// <param name="actor">Actor on which the animation will be done</param>
    /// <param name="a">Animation to be queued</param>
    private static void FixMissingPrev(Actor actor, Anim a)
    {        
        Anim anim = GetLastAnim(actor);
        if (anim == null)
        {
            anim = new AnimDummy(actor);
        }
        a.SetPrev(anim);        
    }
    
    /// <summary>
    /// Get the last animation that was queued
    /// </summary>
    /// <returns>The last animation that was queued</returns>
    public static Anim GetLastAnim(Actor actor)
    {
        if (!animationQueue.ContainsKey(actor) || animationQueue[actor].Count == 0)
        {
            return null;
        }
        return animationQueue[actor][animationQueue[actor].Count - 1];
    }

    /// <summary>
    /// Tells whether there are any pending animations running
    /// </summary>
    /// <returns></returns>
    public static bool HasPendingAnimations()
    {
        // True while any actor key remains, including one whose list emptied this frame; such keys
        // are pruned on the next Update.
        return animationQueue.HasPendingAnimation();
    }

    /// <summary>
    /// Update every animation
    /// </summary>
    /// <param name="deltatime"></param>
    public static void Update(float deltatime)
    {
        animationQueue.Update(deltatime);
    }

    public static void UpdateNotBlocking(float deltatime)
    {
        notBlockingQueue.Update(deltatime);
    }

    /// <summary>
    /// Clear the animations queues
    /// </summary>
    public static void Clear()
    {
        animationQueue.Clear();
        notBlockingQueue.Clear();
    }
}

/// <summary>
/// A data structure containing the list of animations to run on each actor
/// </summary>
public class AnimationsQueue : Dictionary<Actor, List<Anim>>
{

    /// <summary>
    /// Removals are deferred because changing the dictionary or a list inside its foreach would
    /// throw InvalidOperationException.
    /// </summary>
    private List<Tuple> toRemove = new List<Tuple>();
    private List<Actor> toremoveActor = new List<Actor>();
    private class Tuple
    {
        public Actor Actor;
        public Anim Anim;
        public Tuple(Actor actor, Anim anim)
        {
            this.Actor = actor;
            this.Anim = anim;
        }
    }

    public void Update(float deltatime)
    {
        toRemove.Clear();
        toremoveActor.Clear();
        foreach (Actor actor in Keys)
        {
            if (this[actor].Count == 0)
            {
                toremoveActor.Add(actor);
                continue;
            }

            foreach (Anim anim in this[actor])
            {
                // Finished animations are removed after the pass rather than immediately, and they
                // do not stop later ones in the list from running.
                if (anim == null || anim.isDone)
                {
                    toRemove.Add(new Tuple(actor, anim));
                    continue;
                }
                if (anim.Prev != null)
                {
                    // A blocking animation waits for its Prev, and break also halts every later
                    // animation of this actor, keeping them in order. Non-blocking ones run
                    // regardless of Prev.
                    if(anim.Prev.isDone || !anim.Blocking)
                    {
                        anim.Update(deltatime);
                    }
                    else
                    {
                        break;
                    }                    
                }
                else
                {
                    // Without Prev an animation runs alongside earlier ones of the same actor.
                    anim.Update(deltatime);
                }
            }
        }

        foreach(Tuple tuple in toRemove)
        {
            this[tuple.Actor].Remove(tuple.Anim);
        }
        foreach (Actor actor in toremoveActor)
        {
            Remove(actor);
        }
    }

    public bool HasPendingAnimation()
    {
        return Count != 0;
    }
}

/// <summary>
/// Animation that blink
/// </summary>
public class AnimBlink : Anim
{
    private SpriteRenderer spriteRenderer
    {
        get
        {
            return Actor.spriteRenderer;
        }
    }
    private int blinkCount;
    private float blinkInterval;
    private float time;

    public AnimBlink(Actor actor, Anim prev = null, int blinkCount = 3, float blinkInterval = 0.05f) : base(actor, prev, true)
    {
        this.blinkCount = blinkCount;
        this.blinkInterval = blinkInterval;
        time = 0;
    }

    /// <summary>
    /// time starts at 0, so the first frame hides the sprite. Each blink is a hide then a show, and
    /// the count drops on show, so it ends visible. The defaults give 6 toggles about 0.05 s apart.
    /// </summary>
    public override void Update(float deltaTime)
    {
        time -= deltaTime;
        if (time <= 0)
        {
            spriteRenderer.enabled = !(spriteRenderer.enabled);
            if (spriteRenderer.enabled)
            {
                blinkCount--;
                if (blinkCount == 0)
                {
                    isDone = true;
                }
            }
            time = blinkInterval;
        }
    }
}

/// <summary>
/// Dumb animation that does nothing (used as a placeholder where there should be an animation but is not needed)
/// </summary>
public class AnimDummy : Anim
{
    public AnimDummy(Actor actor) : base(actor, null, true)
    {
    }

    /// <summary>
    /// Finishes on its first update.
    /// </summary>
    public override void Update(float deltaTime)
    {
        isDone = true;
    }
}
