using System.Xml;
using UnityEngine;

/// <summary>
/// Abstract class representing an object with collision and an active component in the game
/// </summary>
[RequireComponent(typeof(SpriteRenderer))]
public abstract class Actor : MonoBehaviour
{

    /// <summary>
    /// Position of this actor on the map
    /// </summary>
    public int X { get; private set; }
    public int Y { get; private set; }
    public Tile Tile
    {
        get
        {
            return GameManager.Instance.Map.GetTileAt(X, Y);
        }
    }

    /// <summary>
    /// Does damage to this actor count towards score?
    /// </summary>
    public bool damageCountsForScore = true;

    /// <summary>
    /// Setup the sprite
    /// </summary>
    public virtual void SetupSprite()
    {
        
    }

    /// <summary>
    /// Set the position of this Actor on the map
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    public virtual void SetPosition(int x, int y)
    {
        // Only the grid coordinates change here; the transform is moved separately.
        X = x;
        Y = y;
    }

    /// <summary>
    /// Used to order the sprite layers
    /// </summary>
    public void LateUpdate()
    {
        // Rows further up draw behind: Y 3 gives order -3, beneath Y 2 at -2.
        spriteRenderer.sortingOrder = Y * -1;
    }

    /// <summary>
    /// Used to init the actors before game manager load the map
    /// </summary>
    public virtual void Init()
    {
        // spriteRenderer is assigned only here, so Init must run before anything uses it,
        // LateUpdate included.
        spriteRenderer = GetComponent<SpriteRenderer>();
        spriteRenderer.color = new Color(1, 1, 1, 0); // At the beginning they should be invisible
    }

    /// <summary>
    /// Reveal the actor on the map and react when the player comes close
    /// </summary>
    public virtual void Activate()
    {
        // Fades in from the zero alpha set in Init.
        AnimationManager.EnqueueAnimation(this, new AnimActivate(this));
    }

    /// <summary>
    /// Check if the actor can be actually placed on the tile (e.g. creatures cannot have an higher creature on the tile)
    /// </summary>
    /// <param name="t">Tile to check</param>
    /// <returns></returns>
    public virtual bool CanActuallyMoveHere(Tile t)
    {
        return !(t.IsBlocked(true));
    }

    /// <summary>
    /// Damage an Actor (by default does nothing, Creature overrides it)
    /// </summary>
    /// <returns></returns>
    public virtual bool Damage(int amount, Actor source)
    {
        return true;
    }

    /// <summary>
    /// Animate a damage
    /// </summary>
    /// <param name="amount"></param>
    /// <param name="source"></param>
    public virtual void Damage_Anim(int amount, Actor source)
    {
    }

    /// <summary>
    /// Animate a move
    /// </summary>
    /// <param name="target"></param>
    /// <param name="speed"></param>
    public void MoveTo_Anim(Vector3 target, float speed)
    {
        // With no Prev, this move runs alongside earlier queued animations of this actor, unless
        // one of them is waiting on its Prev.
        AnimationManager.EnqueueAnimation(this, new AnimMove(this, target, speed));
    }

    /// <summary>
    /// Snap actor's position to a 1x1 grid
    /// </summary>
    public void Snap()
    {
        // The Vector2 conversion also sets z to 0, e.g. (2.6, -1.4, 5) becomes (3, -1, 0).
        transform.position = new Vector2(Mathf.RoundToInt(transform.position.x), Mathf.RoundToInt(transform.position.y));
    }

    public virtual void LoadFromXml(ref XmlReader reader)
    {
        // A missing or non-integer X or Y makes int.Parse throw. forScore is optional and stays
        // true when absent.
        int x = int.Parse(reader.GetAttribute("X"));
        int y = int.Parse(reader.GetAttribute("Y"));
        transform.position = new Vector2(x, y);
        SetPosition(Mathf.RoundToInt(transform.position.x), Mathf.RoundToInt(transform.position.y));
        string forScore = reader.GetAttribute("forScore");
        if (forScore != null)
        {
            damageCountsForScore = bool.Parse(forScore);
        }
    }

    public virtual void OnValidate()
    {
        // Unity calls this in the editor when inspector values change.
        SetupSprite();
    }
    
    /// <summary>
    /// The SpriteRenderer used to show the sprite for this actor
    /// </summary>
    public SpriteRenderer spriteRenderer { get; protected set; }

}
