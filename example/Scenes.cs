// The host's part, as the Unity editor would hold it: the "main" and "game" scenes and the
// prefabs, built in code and registered with the engine stand-in. Only what the scripts' fields and
// handlers need is built.
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects in code and registers them by name; Host calls Register before
/// SceneManager.LoadScene("main"), so both scenes and the prefabs exist before the first load.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// A fresh engine with the prefabs and both scenes registered, no scene loaded yet.
    /// </summary>
    public static void Register()
    {
        // Reset runs before anything is registered, so the registrations below are made on the
        // fresh engine that the summary promises.
        PlayerLoop.Reset();
        // Made before any scene is loaded, the prefabs are assets: they neither wake nor update.
        Resources.Register("prefab/Player", Make("Player", null, typeof(SpriteRenderer), typeof(Animator), typeof(Player), typeof(PixelSnap)));
        Resources.Register("prefab/FX/laser_beam", Laser("laser_beam"));
        Resources.Register("prefab/FX/laser_base", Laser("laser_base"));
        // The big button is built once, and the lambda below captures it, so every load of "main"
        // hands LevelPicker the same BigButtonPrefab object.
        BigLevelButton bigButton = BigButton();
        // Only factories are stored here; each scene's objects are built when that scene is
        // loaded.
        UnityEngine.SceneManagement.SceneManager.Register("main", () => MainScene(bigButton));
        UnityEngine.SceneManagement.SceneManager.Register("game", GameScene);
    }

    /// <summary>
    /// With a null parent the object is a root, which PlayerLoop.Roots walks. SetParent with false
    /// keeps the new object's local transform under its parent. Components are added in the order
    /// given.
    /// </summary>
    static GameObject Make(string name, Transform parent, params Type[] components)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        foreach (Type type in components)
        {
            go.AddComponent(type);
        }
        return go;
    }

    /// <summary>
    /// Returns the only component asked for on a new object, for the fields that hold that
    /// component rather than the object.
    /// </summary>
    static T Make<T>(string name, Transform parent) where T : Component
    {
        return Make(name, parent, typeof(T)).GetComponent<T>();
    }

    /// <summary>
    /// The name given here is what Host's click command matches on and what its screen prints as
    /// [name].
    /// </summary>
    static Button MakeButton(string name, Transform parent, Action onClick)
    {
        Button button = Make(name, parent, typeof(Image), typeof(Button)).GetComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// An inactive panel and its children are skipped by Host's Active and AddUI walks, so they
    /// neither print nor take clicks until something activates the panel.
    /// </summary>
    static GameObject Panel(string name, Transform parent, params Type[] components)
    {
        GameObject panel = Make(name, parent, components);
        panel.SetActive(false);
        return panel;
    }

    /// <summary>
    /// A laser particle: its short clip calls onAnimationEnd at its end.
    /// </summary>
    static GameObject Laser(string name)
    {
        GameObject laser = Make(name, null, typeof(SpriteRenderer), typeof(Animator), typeof(Particle));
        laser.GetComponent<Animator>().clipLength = 0.3f;
        laser.GetComponent<Animator>().endEvent = "onAnimationEnd";
        return laser;
    }

    /// <summary>
    /// Like the prefabs, it is made before any scene loads and has no parent. StartLevel is wired
    /// to its own Button, and it has exactly three Point images.
    /// </summary>
    static BigLevelButton BigButton()
    {
        GameObject root = Make("BigLevelButton", null, typeof(Image), typeof(Button), typeof(BigLevelButton));
        BigLevelButton big = root.GetComponent<BigLevelButton>();
        big.btn = root.GetComponent<Button>();
        big.btn.onClick.AddListener(big.StartLevel);
        big.Number = Make<Text>("Number", root.transform);
        big.Title = Make<Text>("Title", root.transform);
        big.Points = new Image[] { Make<Image>("Point", root.transform), Make<Image>("Point", root.transform), Make<Image>("Point", root.transform) };
        return big;
    }

    static void MainScene(BigLevelButton bigButtonPrefab)
    {
        // The camera sits at z = -10, so objects at z = 0 are in front of it along its view.
        Make("Main Camera", null, typeof(Camera)).transform.position = new Vector3(0, 0, -10);
        Make<Scroller>("Background", null).scrollSpeed = 0.5f;

        GameObject canvas = Make("Canvas", null, typeof(CanvasGroup), typeof(MainMenuManager));
        MainMenuManager menu = canvas.GetComponent<MainMenuManager>();
        menu.MainButtons = Make("MainButtons", canvas.transform);
        // Play always starts with level 0.
        MakeButton("Play", menu.MainButtons.transform, () => menu.StartGame(0));
        MakeButton("Levels", menu.MainButtons.transform, menu.StartLevelPick);
        MakeButton("Tutorial", menu.MainButtons.transform, menu.OpenTutorial);
        MakeButton("About", menu.MainButtons.transform, menu.OpenAbout);
        MakeButton("Quit", menu.MainButtons.transform, menu.QuitGame);

        // The level picker starts hidden, with its manager, prefab and content list set before any
        // of its code can run.
        menu.LevelPicker = Panel("LevelPicker", canvas.transform, typeof(LevelPicker));
        LevelPicker picker = menu.LevelPicker.GetComponent<LevelPicker>();
        picker.manager = menu;
        picker.BigButtonPrefab = bigButtonPrefab;
        picker.ScrollContent = Make<VerticalLayoutGroup>("ScrollContent", menu.LevelPicker.transform);
        MakeButton("Back", menu.LevelPicker.transform, menu.CloseLevelPick);

        Make("Version", canvas.transform, typeof(Text), typeof(GetVersion));
    }

    static void GameScene()
    {
        GameObject camera = Make("Main Camera", null, typeof(Camera), typeof(CameraController), typeof(PixelPerfectCamera));
        camera.transform.position = new Vector3(0, 0, -10);
        CameraController controller = camera.GetComponent<CameraController>();
        controller.cameraSelf = camera.GetComponent<Camera>();
        controller.dampTime = 0.15f;
        camera.GetComponent<PixelPerfectCamera>().retroSnap = true;
        camera.GetComponent<PixelPerfectCamera>().assetsPixelsPerUnit = 16;

        // InputManager shares the GameManager's object. Its Awake takes Instance only when none is
        // set.
        Make("GameManager", null, typeof(GameManager), typeof(InputManager));

        UIManager ui = Make<UIManager>("UIManager", null);
        ui.HPBar = Make<HPBar>("HPBar", ui.transform);
        ui.HPBar.Hearts = new Image[] { Make<Image>("Heart", ui.HPBar.transform), Make<Image>("Heart", ui.HPBar.transform), Make<Image>("Heart", ui.HPBar.transform) };
        ui.HPBar.Full = Resources.Load<Sprite>("Sprites/UI/heart_full");
        ui.HPBar.Empty = Resources.Load<Sprite>("Sprites/UI/heart_empty");
        MakeButton("Pause", ui.transform, ui.ShowPausePanel);
        ui.OverlayPanel = Make<Image>("OverlayPanel", ui.transform);
        // The overlay starts fully opaque, with alpha 1.
        ui.OverlayPanel.color = new Color(0, 0, 0, 1);

        // The load panel starts both inactive and at alpha 0. A tap anywhere on it goes to onTap
        // through its own Button.
        ui.LoadPanel = Panel("LoadPanel", ui.transform, typeof(CanvasGroup), typeof(Image), typeof(Button), typeof(LoadPanel)).GetComponent<LoadPanel>();
        ui.LoadPanel.GetComponent<CanvasGroup>().alpha = 0;
        ui.LoadPanel.GetComponent<Button>().onClick.AddListener(ui.LoadPanel.onTap);
        ui.LoadPanel.Level_number = Make<Text>("Level_number", ui.LoadPanel.transform);
        ui.LoadPanel.Level_name = Make<Text>("Level_name", ui.LoadPanel.transform);
        ui.LoadPanel.Level_tip = Make<Text>("Level_tip", ui.LoadPanel.transform);
        ui.LoadPanel.Level_load = Make<Text>("Level_load", ui.LoadPanel.transform);
        ui.LoadPanel.slider = Make<Slider>("Slider", ui.LoadPanel.transform);

        ui.GameOverPanel = Panel("GameOverPanel", ui.transform, typeof(GameOverPanel)).GetComponent<GameOverPanel>();
        MakeButton("Restart", ui.GameOverPanel.transform, ui.GameOverPanel.RestartLevel);
        MakeButton("Menu", ui.GameOverPanel.transform, ui.GameOverPanel.MainMenu);
        MakeButton("Exit", ui.GameOverPanel.transform, ui.GameOverPanel.ExitGame);

        ui.PausePanel = Panel("PausePanel", ui.transform, typeof(PausePanel)).GetComponent<PausePanel>();
        PausePanel pause = ui.PausePanel;
        pause.inputType = Make<Dropdown>("InputType", pause.transform);
        // The handler ignores the new value and reads it back from the dropdown. This is the only
        // Dropdown built, so Host's select command reaches it only while the pause panel is
        // active.
        pause.inputType.onValueChanged.AddListener(value => pause.OnInputChanged(pause.inputType));
        MakeButton("Resume", pause.transform, ui.HidePausePanel);
        // Three panels each have a "Restart" button. Host's click command takes the first active,
        // interactable match in tree order, so which panels are active decides which handler runs.
        MakeButton("Restart", pause.transform, pause.RestartLevel);
        MakeButton("Menu", pause.transform, pause.MainMenu);
        MakeButton("Exit", pause.transform, pause.ExitGame);

        ui.EndPanel = Panel("EndPanel", ui.transform, typeof(EndPanel)).GetComponent<EndPanel>();
        MakeButton("Restart", ui.EndPanel.transform, ui.EndPanel.RestartGame);
        MakeButton("Exit", ui.EndPanel.transform, ui.EndPanel.ExitGame);

        ui.SignPanel = Panel("SignPanel", ui.transform, typeof(SignPanel)).GetComponent<SignPanel>();
        ui.SignPanel.Title = Make<Text>("Title", ui.SignPanel.transform);
        ui.SignPanel.Text = Make<Text>("Text", ui.SignPanel.transform);
        MakeButton("Close", ui.SignPanel.transform, ui.HideSignPanel);
    }
}
