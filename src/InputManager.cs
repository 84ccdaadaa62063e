using UnityEngine;

/// <summary>
/// Turns presses on the screen into the player's moves, by tap or by swipe
/// </summary>
public class InputManager : MonoBehaviour
{
    /// <summary>
    /// Stored as the "input" pref by its value, so the order must not change
    /// </summary>
    public enum InputType { Tap, Swipe };

    private static InputManager instance = null;
    public static InputManager Instance
    {
        get
        {
            return instance;
        }
    }

    public InputType inputType;

    /// <summary>
    /// False for the moves that a held tap repeats, so that they stop at a pit's edge
    /// </summary>
    public bool IsIntentionalMovement { get; private set; }

    [SerializeField]
    private float inputDelay = 0.2f;
    /// <summary>
    /// Share of the screen height that a drag must pass to count as a swipe
    /// </summary>
    [SerializeField]
    private float swipeShare = 0.05f;
    private float elapsedDelay = 0f;
    private bool pressMoved;
    private Vector3 pressPosition;

    /// <summary>
    /// Sits on the GameManager's object, so it is kept and dropped with it; a duplicate leaves
    /// Instance alone
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            inputType = (InputType)PlayerPrefs.GetInt("input", (int)InputType.Tap);
        }
    }

    /// <summary>
    /// Hold input back for the delay, e.g. so that the tap that closed a panel doesn't move the player
    /// </summary>
    public void ResetInputDelay()
    {
        elapsedDelay = inputDelay;
    }

    void Update()
    {
        elapsedDelay -= Time.deltaTime;
        if (Input.GetMouseButtonDown(0))
        {
            pressPosition = Input.mousePosition;
            pressMoved = false;
        }

        if (elapsedDelay > 0 || GameManager.Instance.CurrentGameState != GameManager.GameState.PlayerTurn || UIManager.Instance.IsPauseOpen || UIManager.Instance.IsSignOpen)
        {
            return;
        }

        if (inputType == InputType.Tap && Input.GetMouseButton(0))
        {
            // Towards the pointer from the player's place on screen; only a press's first move is intentional
            Vector3 player = Camera.main.WorldToScreenPoint(GameManager.Instance.Player.transform.position);
            Move(Input.mousePosition - player, !pressMoved);
        }
        else if (inputType == InputType.Swipe && Input.GetMouseButtonUp(0))
        {
            Vector3 drag = Input.mousePosition - pressPosition;
            if (drag.magnitude > Screen.height * swipeShare)
            {
                Move(drag, true);
            }
        }
    }

    /// <summary>
    /// Move the player along the larger axis of a screen offset
    /// </summary>
    private void Move(Vector3 offset, bool intentional)
    {
        IsIntentionalMovement = intentional;
        pressMoved = true;
        ResetInputDelay();
        if (Mathf.Abs(offset.x) > Mathf.Abs(offset.y))
        {
            GameManager.Instance.Player.Input(offset.x > 0 ? Utils.Direction.RIGHT : Utils.Direction.LEFT);
        }
        else
        {
            GameManager.Instance.Player.Input(offset.y > 0 ? Utils.Direction.UP : Utils.Direction.DOWN);
        }
    }
}
