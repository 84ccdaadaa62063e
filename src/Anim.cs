/// <summary>
/// Abstract class that represent an animation
/// Caveat: Anim classes also implement their own kind of "specific" animation in their classes
/// </summary>
public abstract class Anim {

    public Actor Actor { get; private set; }
    /// <summary>
    /// Null means no wait. A blocking animation with an unfinished Prev halts the rest of its
    /// actor's list in AnimationsQueue.
    /// </summary>
    public Anim Prev { get; private set; }
    public bool isDone { get; protected set; }
    public bool Blocking { get; protected set; }

    /// <summary>
    /// The default constructor for an animation
    /// </summary>
    /// <param name="actor">The actor on which the animation will be done</param>
    /// <param name="prev">The preceding animation, null means that there's no dependency with any other animation and it will start as soon as possible</param>
    /// <param name="blocking">Is this animation blocking the next animation?</param>
    public Anim(Actor actor, Anim prev = null, bool blocking = true)
    {
        Actor = actor;
        Prev = prev;
        isDone = false;
        Blocking = blocking;
    }
    
    public abstract void Update(float deltaTime);

    /// <summary>
    /// Lets AnimationManager attach a missing Prev after construction.
    /// </summary>
    public void SetPrev(Anim prev)
    {
        Prev = prev;
    }
}
