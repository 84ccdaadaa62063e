/*
 * The player creature is kept as a single instance with three health points that survives scene
 * loads. StartTurn opens a one-shot input window; Input tries a move in the chosen direction, and
 * only a successful MoveTo closes the window and advances GameManager's turn cycle. Hits from
 * sources counting for score are tallied in GameManager.damageTaken, and HP bar refreshes are
 * queued behind the damage animations.
 */
using UnityEngine;

public class Player : Creature
{
    private static Player instance;
    private bool waitingInput;
    /// <summary>
    /// Serialises Input so two direction presses cannot both pass the waitingInput check.
    /// </summary>
    private object inputLock = new object();

    private void Awake()
    {
        if (instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }

    }

    private void Start()
    {
        Init();
    }

    public override void StartTurn()
    {
        base.StartTurn();
        waitingInput = true;
    }

    public override void Init()
    {
        base.Init();
        health = new Stat(3);
        UIManager.Instance.HPBar.UpdateHP();
        Activate();
    }

    /// <summary>
    /// The HP bar update is queued on the source's animation queue after its last animation, so the
    /// bar drops when the hit is shown.
    /// </summary>
    public override void Damage_Anim(int amount, Actor source)
    {
        base.Damage_Anim(amount, source);
        AnimationManager.EnqueueAnimation(source, new AnimFunction(this, delegate
        {
            UIManager.Instance.HPBar.UpdateHP();
        },AnimationManager.GetLastAnim(source)));
    }

    /// <summary>
    /// Counts one per hit for scoring regardless of amount, and always reports the hit as landed.
    /// </summary>
    public override bool Damage(int amount,Actor source)
    {
        base.Damage(amount, source);
        if (source.damageCountsForScore)
        {
            GameManager.Instance.damageTaken++;
        }
            
        return true;
    }

    public override void Heal_Anim(int amount, Actor source)
    {
        UIManager.Instance.HPBar.UpdateHP();
    }

    public void Revive()
    {
        // Stat clamps to Max, so adding Max restores full health from any value.
        health += health.Max;
        UIManager.Instance.HPBar.UpdateHP();
    }

    public override bool WillMoveOn(Tile tile)
    {
        if(tile is Walkable)
        {
            if (tile.IsBlocked(false) && ((Walkable)tile).Prop != null && ((Walkable)tile).Prop.IsAttackable())
            {
                return true;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Movable props are pushed; Tick and Boulder are followed, so the player steps into their tile
    /// if they die or are pushed away.
    /// </summary>
    public override void SetAttackModifier(Actor a, ref bool push, ref bool follow, ref bool knockback)
    {
        if (a is Prop)
        {
            push = ((Prop)a).IsMovable();
        }

        if(a is Tick || a is Boulder)
        {
            follow = true;
        }
    }

    public override bool CheckBeforeMove(Tile t)
    {
        // Pits are only entered when the input marks the movement as intentional.
        if (t is Pit && !InputManager.Instance.IsIntentionalMovement)
            return false;
        return t is Walkable;
    }


    /// <summary>
    /// Example: DOWN from (4,5) tries (4,4). Returns true only when the move consumed the turn; a
    /// failed move reopens the input window.
    /// </summary>
    public bool Input(Utils.Direction dir)
    {
        lock (inputLock)
        {

            if (waitingInput)
            {
                waitingInput = false;
                bool done = false;
                switch (dir)
                {
                    case Utils.Direction.DOWN:
                        done = MoveTo(X, Y - 1);
                        break;
                    case Utils.Direction.UP:
                        done = MoveTo(X, Y + 1);
                        break;
                    case Utils.Direction.RIGHT:
                        done = MoveTo(X + 1, Y);
                        break;
                    case Utils.Direction.LEFT:
                        done = MoveTo(X - 1, Y);
                        break;
                }

                if (done)
                {
                    GameManager.Instance.Next_Turn();
                    return true;
                }
                else
                    waitingInput = true;
            }
            return false;
        }
    }

}
