// The start program: does the engine's part with the UnityEngine stand-in. It builds the three
// scenes from the game's classes (art is a blank placeholder), runs the frame loop and turns typed
// lines into taps.
using System;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Simulated seconds after each line: enough for a move, the shots and the enemy turn.
    /// </summary>
    public const float TURN_TIME = 8f;

    /// <summary>
    /// Reads commands until input ends or a trimmed line reads quit. After each command it runs
    /// TURN_TIME of simulated frames, then prints the state again.
    /// </summary>
    public static void Main(string[] args)
    {
        // Both sizes come from the arguments only when at least two are given, so a single
        // argument is ignored and 1136x640 is used. int.Parse throws on a non-numeric one.
        Setup(args.Length > 1 ? int.Parse(args[0]) : 1136, args.Length > 1 ? int.Parse(args[1]) : 640);
        Engine.Start();
        // Two seconds are 60 frames at the default 1/30 s step, so the first scene's scripts have
        // run before the first printout.
        Engine.Run(2f);
        Show();
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Command(line);
            // Eight seconds at 1/30 s is 240 frames per command.
            Engine.Run(TURN_TIME);
            Show();
        }
    }

    /// <summary>
    /// Must run before Engine.Start, which loads scene 0 by its index. Each builder runs only when
    /// its scene is loaded. Screen and currentResolution get the same size.
    /// </summary>
    public static void Setup(int width, int height)
    {
        Screen.width = Screen.currentResolution.width = width;
        Screen.height = Screen.currentResolution.height = height;
        // A square screen counts as portrait.
        Screen.orientation = width > height ? ScreenOrientation.LandscapeLeft : ScreenOrientation.Portrait;
        Engine.AddScene(0, "0_System", BuildSystem);
        Engine.AddScene(1, "1_Loading", BuildLoading);
        Engine.AddScene(2, "2_Game", BuildGame);
    }

    /// <summary>
    /// Taps the centre of board cell x,y, as Level.GetCellPossition gives it.
    /// </summary>
    public static void Tap(int x, int y)
    {
        // GetCellPossition gives a screen point, and Engine.Tap holds it for the next frame only.
        // The Level must be active, or Find gives null and GetComponent throws; Command checks
        // this first.
        Engine.Tap(GameObject.Find("Level").GetComponent<Level>().GetCellPossition(new Vector2(x, y)));
    }

    public static void Command(string line)
    {
        // RemoveEmptyEntries lets extra spaces through, so "3   4" still gives two words.
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        int x, y;
        // Named commands compare the whole trimmed line. A cell needs exactly two integer words
        // and an active Level, or the help line is printed. home taps 50 pixels in from the
        // top-right corner, since screen y runs up: at 1136x640 that is 1086,590.
        if (line.Trim() == "start")
        {
            GameObject button = GameObject.Find("btnStartAdventure");
            // The button is pressed directly rather than tapped, and only while it is active,
            // since Find skips inactive objects.
            if (button)
                button.GetComponent<tk2dButton>().Press();
        }
        else if (line.Trim() == "home")
            Engine.Tap(new Vector2(Screen.width - 50, Screen.height - 50));
        else if (words.Length == 2 && int.TryParse(words[0], out x) && int.TryParse(words[1], out y) && GameObject.Find("Level"))
            Tap(x, y);
        else
            Console.WriteLine("Type X Y, start, home or quit.");
    }

    /// <summary>
    /// Prints the board and the three labels while a Level is active, the skin and button state
    /// during scene 1, and nothing otherwise.
    /// </summary>
    public static void Show()
    {
        GameObject levelObject = GameObject.Find("Level");
        if (levelObject)
        {
            Level level = levelObject.GetComponent<Level>();
            level.grid.ShowGridDebug();
            Console.WriteLine("Level " + level.txt_level.text + " | " + level.txt_moved.text + " | " + level.txt_score.text);
        }
        else if (Application.loadedLevel == 1)
        {
            // The skin is reported from whether an active object named 2048x1536 exists; any other
            // case is printed as 1136x640.
            Console.WriteLine("Loading: skin " + (GameObject.Find("2048x1536") ? "2048x1536" : "1136x640")
                + ", start button " + (GameObject.Find("btnStartAdventure") ? "shown" : "hidden"));
        }
    }

    /// <summary>
    /// With prefab true the child is a template outside the scene, so it gets no messages itself.
    /// Setting the parent keeps its world position.
    /// </summary>
    static GameObject Child(GameObject parent, string name, bool prefab = false)
    {
        GameObject child = prefab ? Engine.Prefab(name) : new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    /// <summary>
    /// The template carries a SpriteRenderer whose Sprite has the same name and no image. Being
    /// outside the scene, it is updated only through copies made by Instantiate.
    /// </summary>
    static GameObject Sprite(string name)
    {
        GameObject prefab = Engine.Prefab(name);
        prefab.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
        return prefab;
    }

    /// <summary>
    /// Every camera field gets its own child, but only cameraIphone5 gets the camera components and
    /// the MainCamera tag.
    /// </summary>
    static void BuildSystem()
    {
        GameObject system = new GameObject("SystemManagement") { tag = "SystemManagement" };
        CameraSystem cameras = system.AddComponent<CameraSystem>();
        cameras.cameraIphone5 = Child(system, "cameraIphone5");
        cameras.cameraIphone5.tag = "MainCamera";
        cameras.cameraIphone5.AddComponent<tk2dCamera>();
        // At z -10, ScreenToWorldPoint returns points at z -10 plus the input z. AI then
        // overwrites z with its own.
        cameras.cameraIphone5.AddComponent<Camera>().transform.position = new Vector3(0f, 0f, -10f);
        // Deactivated, so Camera.main, which finds only active tagged objects, gives null until
        // this camera is set active.
        cameras.cameraIphone5.SetActive(false);
        cameras.cameraIphone4 = Child(system, "cameraIphone4");
        cameras.cameraIpad = Child(system, "cameraIpad");
        cameras.camera1200x640 = Child(system, "camera1200x640");
        cameras.camera1080x640 = Child(system, "camera1080x640");
        cameras.camera1138x640 = Child(system, "camera1138x640");
        cameras.camera1092x640 = Child(system, "camera1092x640");
        cameras.camera1024x640 = Child(system, "camera1024x640");
        cameras.camera1067x640 = Child(system, "camera1067x640");
        // The four sources are separate components on one object, so each sound has its own
        // source.
        GameAudioSystem audio = system.AddComponent<GameAudioSystem>();
        audio.background = system.AddComponent<AudioSource>();
        audio.EnemyMove = system.AddComponent<AudioSource>();
        audio.SplashExplosion = system.AddComponent<AudioSource>();
        audio.Explosion = system.AddComponent<AudioSource>();
        system.AddComponent<GameLogicSytem>();
    }

    static void BuildLoading()
    {
        Skin_Loading_Setting skin = new GameObject("Skin").AddComponent<Skin_Loading_Setting>();
        skin.skin_1136x640 = Sprite("skin_1136x640");
        skin.skin_2048x1536 = Sprite("skin_2048x1536");
        GameObject bar = new GameObject("ProgressBar");
        ProgressBar progress = bar.AddComponent<ProgressBar>();
        progress.scrollWheel = Child(bar, "scrollWheel");
        progress.itemPrefab = Sprite("item");
        // Unlike the skins and the item, the button is a scene object, so the start command can
        // find it by name.
        progress.btnStartAdventure = new GameObject("btnStartAdventure").AddComponent<tk2dButton>();
    }

    static void BuildGame()
    {
        GameObject levelObject = new GameObject("Level");
        Level level = levelObject.AddComponent<Level>();
        level.txt_level = Child(levelObject, "txt_level").AddComponent<GUIText>();
        level.txt_moved = Child(levelObject, "txt_moved").AddComponent<GUIText>();
        level.txt_score = Child(levelObject, "txt_score").AddComponent<GUIText>();
        level.txt_moved.text = "Moved: 0";
        level.homeImg = new Texture();
        level.line_draw = Engine.Prefab("line");
        level.line_draw.AddComponent<LineRenderer>();
        level.backgrounds = new GameObject[7];
        for (int i = 0; i < level.backgrounds.Length; i++)
            level.backgrounds[i] = Sprite("background" + (i + 1));
        // Slot type - 1 holds the template for cell type type, 1 to 10. Types from Enemy1 to
        // Enemy5 are tagged Enemy and get an AI, which the tag search in AI relies on.
        level.ListObjects = new GameObject[10];
        for (int type = 1; type <= level.ListObjects.Length; type++)
        {
            GameObject prefab = level.ListObjects[type - 1] = Sprite("Type" + type);
            prefab.AddComponent<Cell>();
            if (type >= (int)Grid.CellType.Enemy1 && type <= (int)Grid.CellType.Enemy5)
            {
                prefab.tag = "Enemy";
                prefab.AddComponent<AI>();
            }
        }
        // The template for type 1 gets the player's scripts and effect templates.
        GameObject player = level.ListObjects[0];
        PlayerControl control = player.AddComponent<PlayerControl>();
        player.AddComponent<AudioSource>();
        control.anim = player.AddComponent<Animator>();
        // arrowHelp is a template child of the player template, so copying the player copies it
        // and repoints the arrowHelp field at the copy.
        control.arrowHelp = Child(player, "arrowHelp", true);
        control.effect_touch = Sprite("effect_touch");
        control.bullet_ball = Sprite("bullet_ball");
        control.splash_explosion = Sprite("splash_explosion");
    }
}
