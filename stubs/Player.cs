// Stand-in for the Unity player, the host program that loads these scripts: it builds the scene that
// the scripts expect (no scene file exists; art is blank, sprites are names only), runs its frames,
// and turns typed lines into taps, pointer moves and the passing of time.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Drives the scripts from typed lines: Main starts a scene and hands each line to Command until
/// one quits. At end of input it quits as if typed, so OnApplicationQuit runs and prefs are saved
/// either way. BuildGame and BuildDemo create the objects and set the scripts' fields by hand
/// inside World.Load.
/// </summary>
public static class Player
{
    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "Game");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!Command(line)) return;
        }
        Command("quit");
    }

    /// <summary>
    /// Starts the program on a scene, "Game" or "Demo": the saved prefs are read, the scene is built
    /// and its first frame runs.
    /// </summary>
    public static void Start(string scene)
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        PlayerPrefs.Load();
        Input.mousePosition = new Vector3(320, 480, 0);
        World.Load(scene, scene == "Demo" ? (Action)BuildDemo : BuildGame);
        World.Frame();
    }

    /// <summary>
    /// Carries out one typed line; false once the program quits. A script's error is printed, as
    /// the engine logs it, and the program goes on.
    /// </summary>
    public static bool Command(string line)
    {
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string rest = words.Length > 1 ? words[1].Trim() : "";
        try
        {
            switch (words.Length == 0 ? "" : words[0])
            {
                case "":
                    break;
                case "click":
                    Click(rest);
                    break;
                case "mouse":
                    float[] at = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(float.Parse).ToArray();
                    Input.mousePosition = new Vector3(at[0], at[1], 0);
                    break;
                case "wait":
                    // Unlike Unity's player, time moves only here, in whole frames of the fixed
                    // step, rounded up: 0.05 gives ceil(2.5 - 0.001) = 3 frames, and the 0.001
                    // keeps 0.04, just over 2 steps of the float step, at 2.
                    for (int frames = (int)Math.Ceiling(double.Parse(rest) / World.step - 1e-3); frames > 0; frames--) World.Frame();
                    break;
                case "look":
                    foreach (GameObject o in World.objects.Where(o => o.transform.parent == null).ToArray()) Look(o, "");
                    break;
                case "pause":
                case "resume":
                    World.Broadcast("OnApplicationPause", words[0] == "pause");
                    break;
                case "quit":
                    World.Broadcast("OnApplicationQuit");
                    PlayerPrefs.Save();
                    return false;
                default:
                    Console.WriteLine("unknown command: " + line.Trim() + " (click NAME, mouse X Y, wait SECONDS, look, pause, resume, quit)");
                    break;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine(e.GetType().Name + ": " + e.Message);
        }
        return true;
    }

    // A tap on the active object of that name, else on the GUI button with that label.
    static void Click(string name)
    {
        GameObject o = GameObject.Find(name);
        if (o != null && o.GetComponent<tk2dUIItem>() != null)
        {
            o.GetComponent<tk2dUIItem>().Tap();
            return;
        }
        if (o != null && o.GetComponent<Collider>() != null)
        {
            // Unlike Unity, there is no raycast from the pointer: the named object gets
            // OnMouseDown wherever the pointer is.
            World.Tell(o, "OnMouseDown");
            return;
        }
        GUI.tapped = name;
        GUI.hit = false;
        // Unity calls OnGUI every frame, but here it runs only on a click, once, with only the
        // tapped label's button true.
        World.Broadcast("OnGUI");
        GUI.tapped = null;
        if (!GUI.hit) Console.WriteLine("nothing to click: " + name);
    }

    // The renderer's stand-in: each active object with its position and what it shows.
    static void Look(GameObject o, string indent)
    {
        if (!o.activeInHierarchy) return;
        Vector3 p = o.transform.position;
        string line = string.Format("{0}{1} ({2:0.00}, {3:0.00})", indent, o.name, p.x, p.y);
        tk2dBaseSprite sprite = o.GetComponent<tk2dBaseSprite>();
        if (sprite != null) line += " sprite=" + sprite.spriteName + " alpha=" + sprite.color.a;
        TextMesh text = o.GetComponent<TextMesh>();
        if (text != null) line += " text=" + text.text;
        tk2dSpriteAnimator animator = o.GetComponent<tk2dSpriteAnimator>();
        if (animator != null) line += " clip=" + animator.clip;
        AudioSource audio = o.GetComponent<AudioSource>();
        if (audio != null) line += " audio=" + (audio.clip == null ? "-" : audio.clip.name) + " volume=" + audio.volume + (audio.isPlaying ? " playing" : "");
        Console.WriteLine(line);
        foreach (Transform child in o.transform.children.ToArray()) Look(child.gameObject, indent + "  ");
    }

    static GameObject Obj(string name, GameObject parent, float x, float y, bool active = true)
    {
        GameObject o = new GameObject(name);
        o.transform.parent = parent == null ? null : parent.transform;
        o.transform.localPosition = new Vector3(x, y, 0);
        o.SetActive(active);
        return o;
    }

    static T Add<T>(string name, GameObject parent, float x, float y) where T : Component, new()
    {
        return Obj(name, parent, x, y).AddComponent<T>();
    }

    // A score display: children "1" to "4", one digit sprite each.
    static GameObject Digits(string name, GameObject parent, float x, float y)
    {
        GameObject o = Obj(name, parent, x, y);
        for (int i = 1; i <= 4; i++) Add<tk2dSprite>(i.ToString(), o, 0.4f * (i - 1), 0);
        return o;
    }

    static void BuildCamera()
    {
        GameObject camera = Obj("tk2dCamera", null, 0, 0);
        camera.tag = "MainCamera";
        camera.transform.localPosition = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
    }

    static void BuildDemo()
    {
        BuildCamera();
        GameObject sdk = Obj("EasySDK", null, 0, 0);
        sdk.AddComponent<EasySDK>();
        sdk.AddComponent<Demo>();
    }

    static void BuildGame()
    {
        BuildCamera();
        Obj("EasySDK", null, 0, 0).AddComponent<EasySDK>();

        GameObject start = Obj("StartSence", null, 0, 0);
        tk2dUIItem startButton = Add<tk2dUIItem>("StartButton", start, 0, 0);
        tk2dUIItem musicButton = Add<tk2dUIItem>("MusicButten", start, 1.8f, 3.4f);
        Add<tk2dSlicedSprite>("ButtonGraphic", musicButton.gameObject, 0, 0).SetSprite("sound_on");
        tk2dUIItem feedBackButton = Add<tk2dUIItem>("FeedBackButton", start, -1.8f, 3.4f);

        GameObject game = Obj("GameSence", null, 0, 0, false);
        tk2dSprite backpic = Add<tk2dSprite>("backpic", game, 0, 0);
        backpic.SetSprite("backpic");
        GameObject topArea = Obj("TopArea", game, 0, 4);
        GameObject hook = Obj("hook", game, 0, -3);
        hook.AddComponent<playerControl>();
        hook.AddComponent<Collider>().isTrigger = true;
        Add<tk2dSpriteAnimator>("play", hook, 0, 0).Play("waiteat");
        GameObject lives = Obj("xinSence", game, -2.4f, 3.6f);
        for (int i = 1; i <= 6; i++) Add<tk2dSprite>("Life" + i, lives, 0.3f * i, 0).SetSprite("xin");
        GameObject timer = Obj("timer", game, 0.2f, 3.6f);
        timer.AddComponent<TextMesh>();
        timeGo countdown = timer.AddComponent<timeGo>();
        countdown.backpic = backpic.gameObject;
        countdown.xinSence = lives;
        GameObject scoreSence = Digits("scoreSence", game, 1, 3.6f);
        scoreSence.AddComponent<gameEnd>();
        tk2dUIItem help = Add<tk2dUIItem>("help", game, 2.4f, 3.6f);

        GameObject end = Obj("EndSence", null, 0, 0, false);
        Digits("score", end, -0.6f, 1).AddComponent<gameEnd>();
        Digits("topscore", end, -0.6f, 0).AddComponent<topscore>();
        string[] buttons = { "Restart", "Share", "ToMune" };
        for (int i = 0; i < buttons.Length; i++) Add<OnDown>(buttons[i], end, 1.5f * i - 1.5f, -2).gameObject.AddComponent<Collider>();
        GameObject helpSence = Obj("HelpSence", null, 0, 0, false);
        helpSence.AddComponent<OnDown>();
        helpSence.AddComponent<Collider>();

        GameObject fish = World.Prefab("fish");
        fish.AddComponent<tk2dSprite>();
        fish.AddComponent<Rigidbody>();
        fish.AddComponent<Collider>();

        main round = game.AddComponent<main>();
        round.StartSence = start;
        round.GameSence = game;
        round.EndSence = end;
        round.TopArea = topArea;
        round.fishPrefab = fish;
        round.scoreSence = scoreSence;

        buttonManager manager = Obj("buttonManager", null, 0, 0).AddComponent<buttonManager>();
        manager.bgmusic = new AudioClip { name = "bgmusic" };
        manager.StartSence = start;
        manager.GameSence = game;
        manager.EndSence = end;
        manager.HelpSence = helpSence;
        manager.FeedBackButton = feedBackButton;
        manager.MusicButten = musicButton;
        manager.StartButton = startButton;
        manager.help = help;
    }
}
