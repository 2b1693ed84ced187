// The start: does Unity's and the scene's part on the stand-in engine. It builds the scene, then
// reads commands from standard input, one a line, and prints the state after each.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public static class Example
{
    /// <summary>
    /// Printed in place of the state whenever a line isn't a command, names no object in the scene,
    /// or has a word that won't parse.
    /// </summary>
    const string Usage = "commands: down X Y | drag X Y | up | run N | enter TRIGGER OBJECT | exit TRIGGER OBJECT | on OBJECT | off OBJECT | call OBJECT METHOD";

    // The ground's placeholder mesh: a flat grid of 32 by 32 vertices in its x-y plane.
    public static readonly Vector3[] Grid = Enumerable.Range(0, 1024).Select(i => new Vector3(i % 32 * 0.01f, i / 32 * 0.01f, 0f)).ToArray();

    /// <summary>
    /// Reads until standard input ends, when ReadLine gives null, and prints exactly one line per
    /// input line: the state after a command, or the usage text.
    /// </summary>
    public static void Main()
    {
        BuildScene();
        Console.WriteLine(State());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                // RemoveEmptyEntries lets words be split by several spaces; an empty or blank line
                // gives an empty array, which matches no case in Command, so the usage text is
                // printed.
                Console.WriteLine(Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)) ? State() : Usage);
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                Console.WriteLine(Usage);
            }
        }
    }

    /// <summary>
    /// Setting parent goes through Transform.SetParent, which keeps the world position, so a new
    /// object stays at the origin under any parent.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, string tag = "Untagged")
    {
        GameObject go = new GameObject(name) { tag = tag };
        go.transform.parent = parent;
        return go;
    }

    /// <summary>Creates the scene's objects, as Unity loads a scene.</summary>
    public static void BuildScene()
    {
        // Each AddComponent runs the script's Awake, and its OnEnable if the object is active,
        // before the next line runs. So Instance singletons exist as soon as their script is
        // added, but fields assigned afterwards, such as CameraPoint or Damager, are still unset
        // during Awake.
        GameObject spider = Make("spider", null, "Player");
        spider.AddComponent<Collider>();
        spider.AddComponent<Rigidbody>();
        SpiderMover mover = spider.AddComponent<SpiderMover>();
        mover.CameraPoint = Make("camerapoint", spider.transform).transform;
        mover.CameraPoint.localPosition = new Vector3(0f, 0.2f, -0.3f);
        GameObject sensor = Make("sensor", spider.transform);
        sensor.AddComponent<Collider>();
        sensor.AddComponent<WallDetector>();

        mover.CameraFollow = Make("camera").AddComponent<CameraFollow>();
        mover.CameraFollow.target = mover.CameraPoint;
        mover.Joy = Make("joystick").AddComponent<Joystick>();
        mover.Joy.transform.position = new Vector3(100f, 100f, 0f);

        GameObject damager = Make("damager");
        // Switched off before the HUD refers to it, so the overlay starts hidden.
        damager.SetActive(false);
        Make("hud").AddComponent<Interface>().Damager = damager;

        Make("building", null, "Build").AddComponent<Collider>();
        GameObject lava = Make("lava");
        lava.AddComponent<Collider>();
        lava.AddComponent<LavaDetect>();
        GameObject zone = Make("zone");
        zone.AddComponent<Collider>();
        ZonesDetector detector = zone.AddComponent<ZonesDetector>();
        detector.OnGo = new UnityEvent();
        // Each Invoke of OnGo takes 1 from the spider's Health.
        detector.OnGo.AddListener(mover.TakeDamage);

        GameObject heli = Make("heli");
        // The helicopter is inactive when its scripts are added, so they get Awake but no OnEnable
        // until the object is switched on, by the on command or a test. LineR is assigned only
        // after AddComponent returns.
        heli.SetActive(false);
        heli.AddComponent<HelicopterAi>().LineR = heli.AddComponent<LineRenderer>();

        GameObject ground = Make("ground");
        // The Mesh setter keeps a copy, so Grid stays unchanged and State can compare the mesh
        // against it.
        ground.AddComponent<MeshFilter>().mesh = new Mesh { vertices = Grid };
        ground.AddComponent<MeshCollider>();
        // Added after the MeshFilter and MeshCollider, so both already exist when its Awake and
        // OnEnable run inside AddComponent.
        ground.AddComponent<VertHandler>();
    }

    // Carries out one command; false when it is not one, or names no object in the scene.
    static bool Command(string[] w)
    {
        GameObject Get(int i) => GameObject.Find(w[i]) ?? throw new IndexOutOfRangeException();
        Joystick joy = GameObject.Find("joystick").GetComponent<Joystick>();
        // float.Parse uses the current culture, so the decimal separator depends on the machine's
        // settings.
        PointerEventData Finger() => new PointerEventData { position = new Vector2(float.Parse(w[1]), float.Parse(w[2])) };
        switch (w.FirstOrDefault())
        {
            case "down": joy.OnPointerDown(Finger()); break;
            case "drag": joy.OnDrag(Finger()); break;
            // The release position is not read from the command, so a zero position is sent.
            case "up": joy.OnPointerUp(new PointerEventData()); break;
            // Each Frame advances game time by 0.02 s, so "run 50" moves it on by 1 s. An N of 0
            // or less runs no frame but still prints the state.
            case "run": for (int n = int.Parse(w[1]); n > 0; n--) Engine.Frame(); break;
            // Sends OBJECT's Collider to every script on TRIGGER, as a physics contact would; for
            // example "enter lava spider". An OBJECT with no Collider sends null.
            case "enter": Get(1).SendMessage("OnTriggerEnter", Get(2).GetComponent<Collider>()); break;
            case "exit": Get(1).SendMessage("OnTriggerExit", Get(2).GetComponent<Collider>()); break;
            case "on": Get(1).SetActive(true); break;
            case "off": Get(1).SetActive(false); break;
            // A method that takes a parameter receives null.
            case "call": Get(1).SendMessage(w[2]); break;
            default: return false;
        }
        return true;
    }

    /// <summary>
    /// Builds one line from the spider, joystick, camera, HUD, helicopter, rope and ground. changed
    /// lists the indexes of vertices that differ exactly from Grid; for example, moving handle 5
    /// and running a frame gives "changed=[5]".
    /// </summary>
    static string State()
    {
        SpiderMover s = SpiderMover.Instance;
        Transform heli = GameObject.Find("heli").transform;
        LineRenderer rope = heli.GetComponent<LineRenderer>();
        GameObject ground = GameObject.Find("ground");
        Vector3[] verts = ground.GetComponent<MeshFilter>().mesh.vertices;
        return $"t={Time.time:F2} spider={s.transform.position} health={s.Health} MoveCan={s.MoveCan}"
            + $" joy={s.Joy.Direction} Use={s.Joy.Use} camera={s.CameraFollow.target.gameObject.name} {s.CameraFollow.distance}/{s.CameraFollow.height}"
            + $" damager={Interface.Instance.Damager.activeSelf} heli={heli.gameObject.activeSelf} {heli.position}"
            + $" rope={rope.GetPosition(0)}-{rope.GetPosition(1)} handles={ground.transform.childCount}"
            + $" changed=[{string.Join(",", Enumerable.Range(0, verts.Length).Where(i => verts[i] != Grid[i]))}]";
    }
}
