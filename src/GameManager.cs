/*
 * A single GameManager persists across scene loads, reads the ordered level list from the
 * LevelOrder XML resource, spawns the player once and builds each level's Map. Update drives a
 * turn cycle: PlayerTurn, then PlayerAnimations, then EnemyTurn, then EnemyAnimations, then back
 * to PlayerTurn. Each step advances through Next_Turn once the AnimationManager queue has drained.
 * Level changes reload the active scene asynchronously, with activation held back until the UI
 * overlay calls OverlayShown. The sceneLoaded handler then rebuilds the level, or tears down the
 * persistent objects if any scene other than "game" loads. Best scores and the highest reached
 * level are kept in PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Prefix for the per-level best-score PlayerPrefs key; the level index is appended, so level 2
    /// is stored under SCORE_PREF + 2.
    /// </summary>
    public static string SCORE_PREF = "Score_Lv";

    /// <summary>
    /// Score for a level finished without damage; SaveScore subtracts damageTaken from it and never
    /// stores less than 1.
    /// </summary>
    private static int MAX_SCORE = 3; //e se dopo svecchiamo cambiamo il numero così si adegua il programma
    /// <summary>
    /// Multiplier on Time.deltaTime before any animation is advanced; values below 1 slow every
    /// animation and the enemy-phase delay.
    /// </summary>
    [SerializeField]
    private float SPEED_MOD = 1f;
    /// <summary>
    /// Minimum length of the enemy animation phase even when nothing is queued; Next_Turn loads it
    /// into elapsedDelay on entering EnemyAnimations.
    /// </summary>
    [SerializeField]
    private float minDelay = 0.1f;
    /// <summary>
    /// Countdown of minDelay, only decremented by Update while in an animation state.
    /// </summary>
    private float elapsedDelay = 0f;
    [HideInInspector]
    public List<Utils.Level> levels;
    [HideInInspector]
    public int CurrentLevel;
    [HideInInspector]
    public int LastLevel;
    /// <summary>
    /// Next_Turn does nothing in Loading and Pause, so those states freeze the turn cycle until
    /// something else sets the state.
    /// </summary>
    public enum GameState { Loading, PlayerTurn, EnemyTurn, PlayerAnimations, EnemyAnimations, Pause};

    //queste disabilitano gli input
    //quando non puoi agire sia nel caso dell'animazione sia nel turno del nemico

    private GameState currentGameState = GameState.Loading;

    public GameState CurrentGameState { get { return currentGameState; } }

    //Singleton
    private static GameManager instance = null;
    /// <summary>
    /// Set by the first GameManager to run Awake; any later copy destroys itself there.
    /// </summary>
    public static GameManager Instance
    {
        get
        {
            return instance;
        }
    }
    /// <summary>
    /// Shortcut to the UIManager singleton; global:: is needed because this property has the same
    /// name as the type.
    /// </summary>
    UIManager UIManager
    {
        get
        {
            return global::UIManager.Instance;
        }

    }

    //Mostri
    [HideInInspector]
    public Player Player;

    [HideInInspector]
    public Map Map;

    [HideInInspector]
    public List<Enemy> creatures;

    [HideInInspector]
    public List<Prop> props;


    //scene management

    AsyncOperation newScene = null;

    //score management
    public int damageTaken;


    /// <summary>
    /// The JustActivated flag makes StartEnemyTurn skip this enemy's action on the next enemy turn;
    /// it is set even when the enemy is already listed.
    /// </summary>
    public void AddEnemy(Enemy enemy)
    {
        enemy.JustActivated = true;
        if (!creatures.Contains(enemy))
        {
            creatures.Add(enemy);
        }
    }

    public void AddProp(Prop prop)
    {
        if (!props.Contains(prop))
        {
            props.Add(prop);
        }
    }

    public void RemoveCreature(Enemy c)
    {
        creatures.Remove(c);
    }

    public void RemoveProp(Prop p)
    {
        props.Remove(p);
    }

    

    /// <summary>
    /// Keeps the first instance alive across scene reloads, so level state such as CurrentLevel and
    /// damageTaken survives them.
    /// </summary>
    private void Awake()
    {
        if(instance != null)
        {
            Destroy(gameObject);
        }else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    /// <summary>
    /// Order matters: levels must be read before LoadLevel indexes levels[CurrentLevel], and Player
    /// must exist before LoadLevel positions it.
    /// </summary>
    private void Start()
    {
        CurrentLevel = PlayerPrefs.GetInt("loadLevel", 0);
        // The key is deleted once read, so a later start falls back to level 0 unless the key is
        // set again.
        PlayerPrefs.DeleteKey("loadLevel");
        LoadLevelsFromXml();
        // Every later reload of the active scene reaches LoadLevel through OnGameSceneLoaded.
        SceneManager.sceneLoaded += OnGameSceneLoaded;
        GameObject pl = Instantiate(Resources.Load("prefab/Player") as GameObject);
        Player = pl.GetComponent<Player>();
        Player.Init();
        LoadLevel();
    }

    /// <summary>
    /// In the player animation phase the turn advances as soon as the queue is empty. The enemy
    /// phase must also wait until elapsedDelay reaches zero; with minDelay 0.1 and SPEED_MOD 1 at
    /// 60 fps, that is about six frames.
    /// </summary>
    void Update()
    {
        //rallentiamo in unica espressione
        float deltaTime = Time.deltaTime * SPEED_MOD;
        if (currentGameState == GameState.PlayerAnimations || currentGameState == GameState.EnemyAnimations)
        {
            // Decremented even while animations play, so the delay counts from entering
            // EnemyAnimations, not from when the queue empties.
            elapsedDelay -= deltaTime;
            if (AnimationManager.HasPendingAnimations())
            {
                AnimationManager.Update(deltaTime);
            }
            else if (currentGameState == GameState.PlayerAnimations)
            {
                Next_Turn();
            } else  if (elapsedDelay <= 0)
            {
                Next_Turn();
            }
        }


        // Non-blocking animations advance every frame in every state, including Loading and Pause.
        AnimationManager.UpdateNotBlocking(deltaTime);
    }

    /// <summary>
    /// The two Read calls step from the root element to the depth of its first child, which becomes
    /// the level depth. The loop then walks siblings at that depth until the reader reaches the
    /// root's end tag, so level elements are expected to have no child nodes.
    /// </summary>
    public void LoadLevelsFromXml()
    {
        XmlReader xmlReader = XmlReader.Create(new StringReader((Resources.Load("LevelOrder") as TextAsset).text));
        levels = new List<Utils.Level>();
        xmlReader.MoveToContent();
        xmlReader.Read();
        xmlReader.Read();
        int levelDepth = xmlReader.Depth;
        while (xmlReader.Depth == levelDepth)
        {
            if(xmlReader.NodeType == XmlNodeType.Element)
            {
                Utils.Level level = new Utils.Level();
                level.File = xmlReader.GetAttribute("file");
                level.Name = xmlReader.GetAttribute("name");
                level.Tip = xmlReader.GetAttribute("tip");
                // bool.Parse throws if the checkpoint attribute is missing or is not a boolean
                // literal.
                level.Checkpoint = bool.Parse(xmlReader.GetAttribute("checkpoint"));
                levels.Add(level);
            }
            xmlReader.Read();
        }
        xmlReader.Close();
        // An empty level list gives -1.
        LastLevel = levels.Count-1;
    }

    #region GameOver

    /// <summary>
    /// Once the overlay covers the screen, lets the scene load started by LoadNextLevel or
    /// RestartLevel activate, and hides the panels behind it; throws if no load is pending.
    /// </summary>
    public void OverlayShown()
    {
        if (newScene != null)
        {
            newScene.allowSceneActivation = true;
        }
        else
        {
            throw new Exception("Nessuna scena da attivare");
        }

        UIManager.Instance.HideGameOverPanel();
        UIManager.Instance.HidePausePanel();
        UIManager.Instance.HPBar.UpdateHP();
    }

    public void OverlayHidden()
    {
        // PlayerAnimations with an empty queue makes the next Update call Next_Turn, which checks
        // for game over and runs an enemy turn before the player's first turn.
        currentGameState = GameState.PlayerAnimations;
    }

    /// <summary>
    /// For any scene not named "game", the handler unsubscribes and destroys the player, the UI and
    /// this manager.
    /// </summary>
    void OnGameSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if(scene.name == "game")
        {
            
            newScene = null;
            LoadLevel();

        }
        else
        {
            //tolgo l'evento che mi indica che una scena è stata caricata
            SceneManager.sceneLoaded -= OnGameSceneLoaded;
            
            Destroy(Player.gameObject);
            Destroy(UIManager.Instance.gameObject);
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Example: damageTaken 1 stores 2, and damageTaken 5 stores Math.Max(-2, 1) = 1. A missing key
    /// reads as 0, so the first finish is always stored; lower later scores never overwrite.
    /// </summary>
    private void SaveScore()
    {
        int currentScore = PlayerPrefs.GetInt(SCORE_PREF + CurrentLevel);
        int newScore = Math.Max(MAX_SCORE - damageTaken, 1);

        if (newScore > currentScore)
        {
            PlayerPrefs.SetInt(SCORE_PREF + CurrentLevel, newScore);
        }
        damageTaken = 0;
    }

    public void LoadNextLevel()
    {
        // The score must be saved before CurrentLevel is incremented so it is filed under the
        // level just finished.
        SaveScore();
        currentGameState = GameState.Loading;
        CurrentLevel++;
        // Past the last level only the end panel is shown; the state stays Loading and no scene
        // load starts.
        if (CurrentLevel > LastLevel)
        { 
            UIManager.Instance.ShowEndPanel();
        }
        else
        
        {

            // The "level" preference only ever grows, recording the furthest level reached.
            if (PlayerPrefs.GetInt("level", 0) < CurrentLevel)
            {
                PlayerPrefs.SetInt("level", CurrentLevel);
                PlayerPrefs.Save();
            }
            newScene = SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().name);
            newScene.allowSceneActivation = false;
            this.UIManager.ShowOverlay();
        }
    }

    /// <summary>
    /// Rebuilds all per-level state for levels[CurrentLevel]: the enemy and prop lists, the
    /// animation queue and a new Map. The player's logical and visual positions are placed on the
    /// map start, and the start tile is marked as occupied by the player. The state stays Loading
    /// until OverlayHidden.
    /// </summary>
    private void LoadLevel()
    {
        this.UIManager.ShowLoadPanel(levels[CurrentLevel].Name, levels[CurrentLevel].Tip, levels[CurrentLevel].Checkpoint);
        currentGameState = GameState.Loading;


        creatures = new List<Enemy>();
        props = new List<Prop>();
        AnimationManager.Clear();

        Camera.main.GetComponent<CameraController>().follow = true;

        GameObject map = new GameObject();
        Map = map.AddComponent<Map>();
        Map.LoadFromXml(levels[CurrentLevel].File);
        Player.SetPosition(Map.Start.X, Map.Start.Y);
        Player.transform.position = new Vector2(Map.Start.X, Map.Start.Y);
        Camera.main.GetComponent<CameraController>().SetTarget(Player.transform);

        Map.Start.Creature = Player;
        Map.Entrance.ActivateRoom();
        UIManager.Instance.HPBar.UpdateHP();
        UIManager.Instance.LoadCompleted();
    }

    /// <summary>
    /// A dead player sets Loading, which stops the turn cycle, and shows the game over panel;
    /// callers return instead of continuing the turn.
    /// </summary>
    bool CheckGameOver()
    {
        if (!Player.isDead())
            return false;

        currentGameState = GameState.Loading;
        UIManager.Instance.ShowGameOverPanel();
        return true;
    }
    #endregion


    /// <summary>
    /// Uses the same held scene reload as LoadNextLevel but keeps CurrentLevel; damageTaken is
    /// reset so the retry is scored from zero.
    /// </summary>
    public void RestartLevel(bool revive = false)
    {
        //torno alle vite iniziali
        damageTaken = 0;
        if (revive)
        {
            Player.Revive();
        }

        newScene = SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().name);
        newScene.allowSceneActivation = false;
        currentGameState = GameState.Loading;
        this.UIManager.ShowOverlay();
    }





    /// <summary>
    /// Called by Player.Input after a successful move (PlayerTurn to PlayerAnimations), by
    /// StartEnemyTurn (EnemyTurn to EnemyAnimations) and by Update when an animation phase ends.
    /// </summary>
    public void Next_Turn()
    {
        switch (currentGameState)
        {
            case (GameState.Loading):
                //speriamo non succeda
                break;
            case (GameState.PlayerTurn):
                //finito il turno del player
                currentGameState = GameState.PlayerAnimations;
                break;
            case (GameState.EnemyTurn):
                //animazioni del enemy
                elapsedDelay = minDelay;
                currentGameState = GameState.EnemyAnimations;
                break;
            case (GameState.PlayerAnimations):
                if (CheckGameOver())
                    return;
                //fine animazioni player si fa qualcosa
                StartEnemyTurn();
                break;
            case (GameState.EnemyAnimations):
                if (CheckGameOver())
                    return;
                //fine animazioni "finto" turno enemy
                currentGameState = GameState.PlayerTurn;
                Player.StartTurn();
                break;
            case (GameState.Pause):
                //non fare nulla
                break;
        }
    }

    /// <summary>
    /// Every enemy not flagged JustActivated gets StartTurn and then ExecuteTurn, in ascending
    /// TurnOrder. Freshly activated enemies lose their flag instead of acting, and every prop gets
    /// StartTurn afterwards.
    /// </summary>
    void StartEnemyTurn()
    {
        if(currentGameState == GameState.Loading)
        {
            return;
        }
        currentGameState = GameState.EnemyTurn;

        //calcolo quali nemici fare agire e li faccio ordinare poi in base al costo

        foreach(Enemy c in creatures)
        {
            if (!c.JustActivated)
            {
                c.StartTurn();
            }
        }

        // List.Sort is not stable, so enemies with equal TurnOrder may act in either order.
        creatures.Sort((Enemy x,Enemy y) => x.TurnOrder.CompareTo(y.TurnOrder));

        foreach (Enemy c in creatures)
        {
            if (!c.JustActivated)
            {
                c.ExecuteTurn();
            } else
            {
                c.JustActivated = false;
            }
        }

        foreach(Prop p in props)
        {
            p.StartTurn();
        }

        // Moves the state on to EnemyAnimations, starting the minDelay countdown.
        Next_Turn();
    }
}
