// The host's part, as the engine and the scene files would do it: builds each scene's objects,
// runs frames and passes the player's input, read one command a line from standard input.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Host
{
    /// <summary>
    /// Runs the game as a text loop: each line from standard input is one command, each answer is
    /// one line written back, and the loop ends when input ends.
    /// </summary>
    public static void Main(string[] args)
    {
        Load(args.Length > 0 ? args[0] : "Intro");
        // the scene starts at once: Awake and Start run before any command
        Step();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Do(line));
        }
    }

    // one command, then one frame; returns what the scene shows
    public static string Do(string line)
    {
        // RemoveEmptyEntries lets words be split by several spaces. A blank line leaves no words,
        // so w[0] throws IndexOutOfRangeException, which the catch below turns into a "cannot"
        // answer.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (w[0])
            {
                case "wait":
                    // The frame count is the wait divided by the 0.02 second frame, rounded. One
                    // fewer runs here because the Step after the switch adds the last. For "wait
                    // 1", round(1 / 0.02) = 50, so 49 frames run here plus 1 below; "wait 0" runs
                    // only that final frame.
                    for (int i = (int)Math.Round(Number(w[1]) / Time.deltaTime); i > 1; i--) Step();
                    break;
                case "tap":
                    // Screen pixels. The touch is only queued; the frame run below sees it, and
                    // Frame empties the queue at its end.
                    Input.Press(new Vector2(Number(w[1]), Number(w[2])));
                    break;
                case "go":
                    Transform to = Named(w[1]), player = Player();
                    // Only x and z come from the target, so the player keeps its own height. The
                    // camera catches up in the next Step through Follow.
                    player.position = new Vector3(to.position.x, player.position.y, to.position.z);
                    break;
                case "look":
                    // The direction is taken from the camera at eye height, so the view points at
                    // the target. Follow copies this rotation to the camera before the next frame.
                    Player().rotation = Quaternion.LookRotation(Named(w[1]).position - Camera.main.transform.position);
                    break;
                case "set":
                    // Takes the first MonoBehaviour added to the object, so on an object with
                    // several scripts only the first can be set.
                    MonoBehaviour script = Named(w[1]).GetComponent<MonoBehaviour>();
                    FieldInfo field = script == null ? null : script.GetType().GetField(w[2]);
                    if (field == null) return "no field " + w[2] + " on " + w[1];
                    Type type = field.FieldType;
                    // Enums are parsed by member name; any other type goes through
                    // Convert.ChangeType with the invariant culture, so "set Torch ids 2" stores
                    // the int 2. Bad text throws FormatException, an unknown enum name
                    // ArgumentException, and an unconvertible type InvalidCastException, all
                    // caught below.
                    field.SetValue(script, type.IsEnum ? Enum.Parse(type, w[3]) : Convert.ChangeType(w[3], type, CultureInfo.InvariantCulture));
                    break;
                default:
                    return "unknown command: " + line;
            }
        }
        catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException || e is InvalidCastException)
        {
            return "cannot " + line + ": " + e.Message;
        }
        Step();
        return Show();
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same in every locale.
    /// </summary>
    static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    static Transform Named(string name)
    {
        GameObject o = GameObject.Find(name);
        // ArgumentException is one of the types Do catches, so a missing object becomes a "cannot"
        // answer.
        if (o == null) throw new ArgumentException("no object named " + name);
        return o.transform;
    }

    static Transform Player()
    {
        GameObject o = GameObject.FindGameObjectWithTag("Player");
        // A main camera is required too because "look" aims from it. Intro and Level 1 build no
        // player, so both "go" and "look" fail there with this message.
        if (o == null || Camera.main == null) throw new ArgumentException("no player here");
        return o.transform;
    }

    static void Step()
    {
        // The camera is placed before the frame, so that frame's scripts see the view from the
        // player's current position and rotation.
        Follow();
        Engine.Frame();
        // A script's LoadLevel takes effect at the end of Frame and changes loadedLevelName. A
        // mismatch with the scene Host last built means the new scene still has to be built.
        if (Application.loadedLevelName != scene)
        {
            Load(Application.loadedLevelName);
            // The extra frame runs the new scene's Awake and Start at once, as at start-up. If
            // that frame loads yet another level, the check repeats.
            Step();
        }
    }

    // as the camera's parent, the player takes it along from the frame that places the player
    class Eye : MonoBehaviour
    {
        void Start()
        {
            Follow();
        }
    }

    // the camera stays on the player at eye height, as its child would
    static void Follow()
    {
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player == null || Camera.main == null) return;
        // 0.6 above the player's centre: the player box is 2 high at y 1, so the camera ends up at
        // 1.6, the height each scene gives it at build.
        Camera.main.transform.position = player.transform.position + new Vector3(0, 0.6f, 0);
        Camera.main.transform.rotation = player.transform.rotation;
    }

    /// <summary>
    /// Builds the one-line answer: the scene name, then one section for each kind of script or
    /// component present. FindObjectOfType gives the first live one in creation order.
    /// </summary>
    static string Show()
    {
        string s = Application.loadedLevelName;
        LocalGameController lg = Object.FindObjectOfType(typeof(LocalGameController)) as LocalGameController;
        if (lg != null) s += " | keys " + lg.txt.text;
        PlayerHealthScript ph = Object.FindObjectOfType(typeof(PlayerHealthScript)) as PlayerHealthScript;
        if (ph != null) s += " | health " + ph.health.ToString("F1", CultureInfo.InvariantCulture);
        CharacterAI ai = Object.FindObjectOfType(typeof(CharacterAI)) as CharacterAI;
        if (ai != null && ai.target != null) s += " | enemy " + ai.myState + " " + (ai.target.position - ai.transform.position).magnitude.ToString("F1", CultureInfo.InvariantCulture);
        DoorOpen door = Object.FindObjectOfType(typeof(DoorOpen)) as DoorOpen;
        // A flag never set reads false, so the door shows "shut" until something sets Open to
        // true.
        if (door != null) s += " | door " + (door.GetComponent<Animator>().GetBool("Open") ? "open" : "shut");
        // KeyCount is built only in MainMenu, so these counters appear only there.
        if (Object.FindObjectOfType(typeof(KeyCount)) != null)
        {
            s += " | Keys " + PlayerPrefs.GetInt("Keys") + " T1 " + PlayerPrefs.GetInt("T1") + " T2 " + PlayerPrefs.GetInt("T2") + " T3 " + PlayerPrefs.GetInt("T3");
            // Selector 2 is written first: values 1 and 3 on Selectors 2 and 1 show as "counter
            // 13".
            s += " | counter " + Digit("Selector 2") + Digit("Selector 1");
        }
        // Level 1 builds only the candle's light, and MainMenu and Level 2 only the BuyLight lamp,
        // so this is each scene's one Light.
        Light light = Object.FindObjectOfType(typeof(Light)) as Light;
        if (light != null) s += " | light " + light.intensity.ToString(CultureInfo.InvariantCulture) + " " + light.spotAngle.ToString(CultureInfo.InvariantCulture);
        DoneSceneFadeInOut fader = Object.FindObjectOfType(typeof(DoneSceneFadeInOut)) as DoneSceneFadeInOut;
        if (fader != null) s += " | fader " + fader.guiTexture.color.a.ToString("F2", CultureInfo.InvariantCulture);
        return s;
    }

    static int Digit(string name)
    {
        // Show calls this only when a KeyCount exists, which is in MainMenu, where Load builds
        // both selector objects with an Animator.
        return GameObject.Find(name).GetComponent<Animator>().GetInteger("Value");
    }

    static string scene;

    // builds a scene as its scene file would, only what the scripts look up or are given; the next
    // frame starts it
    public static void Load(string name)
    {
        // Clear drops the old objects, invokes and coroutines first. Both names are then set
        // together, so Step does not build this scene a second time.
        Engine.Clear();
        Application.loadedLevelName = scene = name;
        // Objects join the scene as they are made, but their scripts' Awake and Start wait for the
        // next Frame and run in the order the components are added here.
        switch (name)
        {
            case "Intro":
                Make("Main Camera", 0, 1.6f, 0, "MainCamera").AddComponent<Camera>();
                GameObject message = Make("Message", 0, 1.6f, 5);
                // A tap at the screen centre, 400 240, gives a ray straight along +z from the
                // camera at (0, 1.6, 0) that enters this box at z 4.95.
                Box(message, 4, 2, 0.1f);
                message.AddComponent<IntroSkip>();
                break;
            case "MainMenu":
                // There is no Eye here, but Step's Follow still puts the camera at (0, 1.6, 0) on
                // this player every frame.
                Box(Make("Player", 0, 1, 0, "Player"), 1, 2, 1);
                Make("Main Camera", 0, 1.6f, 0, "MainCamera").AddComponent<Camera>();
                Make("GoogleAnalytics", 0, 0, 0).AddComponent<GoogleAnalytics>();
                GameObject start = Make("Start", 10, 1, 0);
                Box(start, 2, 2, 2, true);
                start.AddComponent<StartTheGame>();
                for (int i = 1; i <= 2; i++)
                {
                    GameObject digit = Make("Selector " + i, 0, 0, 0);
                    digit.AddComponent<Animator>();
                    digit.AddComponent<KeyCount>().Selector = i;
                }
                GameObject item = Make("Torch", 0, 1.6f, 8);
                item.AddComponent<Renderer>();
                item.AddComponent<AudioSource>();
                PayForScript pay = item.AddComponent<PayForScript>();
                pay.ids = 1;
                pay.Tex = new Texture { name = "Bought Torch" };
                // This box at z 6 lies in front of the torch at z 8, which has no collider, so a
                // centre tap from the camera enters it at z 5.95.
                Box(Make("BuyHolder", 0, 1.6f, 6), 1, 1, 0.1f);
                BuyLight();
                break;
            case "Level 1":
                GameObject candle = Make("Candle", 0, 2, 0);
                FlashingLight flash = candle.AddComponent<FlashingLight>();
                flash.FlashLight = candle.AddComponent<Light>();
                flash.Cookies = Cookies();
                GameObject fader = Make("Fader", 0, 0, 0);
                fader.AddComponent<GUITexture>().color = Color.black;
                fader.AddComponent<DoneSceneFadeInOut>().Scene = "Level 2";
                Make("IntroTrigger", 0, 0, 0).AddComponent<IntroTrigger>();
                break;
            case "Level 2":
                // The ground spans y -1 to 0 and the player box spans 0 to 2. Overlap needs strict
                // overlap, so the player rests on the ground with no contact. The enemy box at y
                // 0.25 spans -0.25 to 0.75, so it overlaps the ground and gets collision messages
                // while it stays there.
                Box(Make("Terrain", 0, -0.5f, 0, "Ground"), 1000, 1, 1000);
                GameObject player = Make("Player", 0, 1, 0, "Player");
                Box(player, 1, 2, 1);
                PlayerHealthScript health = player.AddComponent<PlayerHealthScript>();
                GameObject eye = Make("Main Camera", 0, 1.6f, 0, "MainCamera");
                eye.AddComponent<Camera>();
                eye.AddComponent<PlayerSighting>();
                eye.AddComponent<IndieEffects>();
                eye.AddComponent<Eye>();
                Make("Static", 0, 0, 0, "StaticObject").AddComponent<Renderer>();
                GameObject controller = Make("GameController", 0, 0, 0);
                controller.AddComponent<LocalGameController>().txt = controller.AddComponent<GUIText>();
                GameObject enemy = Make("Enemy", 0, 0.25f, 0);
                Box(enemy, 1, 1, 1);
                enemy.AddComponent<Rigidbody>();
                enemy.AddComponent<AudioSource>();
                CharacterAI ai = enemy.AddComponent<CharacterAI>();
                // pl is given the camera object, which Follow keeps at eye height on the player.
                ai.pl = eye;
                ai.anim = enemy.AddComponent<Animator>();
                ai.playerHealthScript = health;
                ai.enemySightedSound = new AudioClip();
                PlayerSpawn spawn = Make("PlayerSpawn", 0, 0, 0).AddComponent<PlayerSpawn>();
                spawn.player = player.transform;
                spawn.Enemy = enemy.transform;
                // keys along the player's forward line, player and enemy spawns in pairs 20 apart
                spawn.KeySpawns = new Transform[8];
                // Spawns sit at z 40, 50, up to 110: eight places for six keys.
                for (int i = 0; i < 8; i++) spawn.KeySpawns[i] = Make("KeySpawn" + (i + 1), 0, 0, 40 + 10 * i).transform;
                spawn.Keys = new Transform[6];
                for (int i = 0; i < 6; i++)
                {
                    GameObject key = Make("Key" + (i + 1), 0, 1.5f, 0);
                    // Keys are triggers, so touching one sends OnTriggerEnter once, when the boxes
                    // first overlap.
                    Box(key, 1, 1, 1, true);
                    key.AddComponent<Renderer>();
                    key.AddComponent<AudioSource>();
                    key.AddComponent<KeyCollide>();
                    spawn.Keys[i] = key.transform;
                }
                spawn.SpawnerArray = new Transform[] { Make("Spawn1", -60, 0, 0).transform, Make("Spawn2", 60, 0, 0).transform };
                spawn.EnemySpawnerArray = new Transform[] { Make("EnemySpawn1", -60, 0, -20).transform, Make("EnemySpawn2", 60, 0, -20).transform };
                GameObject door = Make("Door", -40, 1, -100);
                Box(door, 2, 2, 2, true);
                door.AddComponent<Animator>();
                door.AddComponent<DoorOpen>();
                GameObject exit = Make("Exit", 40, 1, -100);
                Box(exit, 2, 2, 2, true);
                exit.AddComponent<Endgame>();
                BuyLight();
                GameObject flasher = Make("Flasher", 0, 3, 0);
                flasher.AddComponent<Renderer>();
                flasher.AddComponent<Flasher>();
                break;
            default:
                // The scene stays empty, but scene already holds this name, so Step does not try
                // to build it again.
                Console.WriteLine("no scene named " + name);
                break;
        }
    }

    /// <summary>
    /// The GameObject constructor already registers the object and gives it a Transform.
    /// </summary>
    static GameObject Make(string name, float x, float y, float z, string tag = "Untagged")
    {
        GameObject o = new GameObject(name);
        o.tag = tag;
        o.transform.position = new Vector3(x, y, z);
        return o;
    }

    static void Box(GameObject o, float x, float y, float z, bool trigger = false)
    {
        Collider box = o.AddComponent<Collider>();
        // Size is the full extent of the box, centred on the transform's position.
        box.size = new Vector3(x, y, z);
        box.isTrigger = trigger;
    }

    static Texture[] Cookies()
    {
        // New textures in a new array on every call, so each light gets its own.
        return new Texture[] { new Texture { name = "Cookie0" }, new Texture { name = "Cookie1" }, new Texture { name = "Cookie2" }, new Texture { name = "Cookie3" } };
    }

    static void BuyLight()
    {
        GameObject lamp = Make("Light", 0, 2, 0);
        FlashingLightBuy buy = lamp.AddComponent<FlashingLightBuy>();
        buy.FlashLight = lamp.AddComponent<Light>();
        buy.Cookies = Cookies();
    }
}
