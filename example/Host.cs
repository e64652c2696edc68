// The host: plays the Unity player's part for the game's scripts. It runs their start-up
// methods, registers the prefabs and loads the scene as the scene file would (scene files are
// not written; every object is a blank placeholder), then runs frames and moves the finger as
// the commands say.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Host {
    private static readonly List<GameObject> scene = new List<GameObject>();

    /// <summary>
    /// Options: --seed N, --offline, --debug.
    /// </summary>
    public static void Start(params string[] args) {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        int seed = Array.IndexOf(args, "--seed");

        if (seed >= 0) {
            UnityEngine.Random.InitState(int.Parse(args[seed + 1]));
        }

        Application.internetReachability = args.Contains("--offline") ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
        Debug.isDebugBuild = args.Contains("--debug");
        Application.version = "1.0";
        Application.productName = "Example Game";
        Application.identifier = "com.example.game";

        Player.RunBeforeSceneLoad(typeof(Juice).Assembly);
        RegisterPrefabs();
        LoadScene();
    }

    /// <summary>
    /// wait S, press X, move X, release, click NAME, send NAME METHOD ARG, state; X is 0 to 1 of
    /// the screen width.
    /// </summary>
    public static void Command(string line) {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);

        switch (words.FirstOrDefault()) {
            case "wait":
                for (int frame = Mathf.RoundToInt(float.Parse(words[1]) * 60); frame > 0; frame--) {
                    Player.Frame(1 / 60f);
                }
                break;
            case "press":
            case "move":
                Player.Touch(float.Parse(words[1]), true);
                break;
            case "release":
                Player.Touch(Input.mousePosition.x / Screen.width, false);
                break;
            case "click":
                GameObject.Find(words[1]).GetComponent<Button>().onClick.Invoke();
                break;
            case "send":
                GameObject.Find(words[1]).SendMessage(words[2], words.Length > 3 ? words[3] : null);
                break;
            case "state":
                Console.WriteLine(State());
                break;
            case null:
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    /// <summary>
    /// Level, ball z and colour, helix angle, camera z and the walls ahead of the ball.
    /// </summary>
    public static string State() {
        Color color = Ball.GetColor();
        int walls = ObjectHider.i.myWalles.Count(wall => wall.enabled && wall.transform.position.z > Ball.GetZ());
        return string.Format("state level={0} ball={1:0.00} color={2:X2}{3:X2}{4:X2} angle={5:0.0} camera={6:0.00} walls={7}", Level.Get(), Ball.GetZ(),
            Mathf.RoundToInt(color.r * 255), Mathf.RoundToInt(color.g * 255), Mathf.RoundToInt(color.b * 255), Helix.i.transform.eulerAngles.z, GameCamera.GetZ(), walls);
    }

    private static void RegisterPrefabs() {
        Player.Prefab("Wall").AddComponent<Wall>();
        Player.Prefab("ColorBump").AddComponent<ColorBump>();

        GameObject hit = Player.Prefab("Hit");
        Child(hit, "Particles").AddComponent<ParticleSystem>().duration = 0.5f;
        hit.AddComponent<Hit>();

        GameObject star = Player.Prefab("PerfectStar");
        Child(star, "Sprite").AddComponent<SpriteRenderer>();
        star.AddComponent<PerfectStar>();

        GameObject points = Player.Prefab("PointsDisplay");
        points.AddComponent<TextMesh>();
        points.AddComponent<MeshRenderer>();
        points.AddComponent<Animation>().length = 1;
        points.AddComponent<PointsDisplay>();
    }

    /// <summary>
    /// Every object is made inactive, given its components and serialized fields, then woken.
    /// </summary>
    private static void LoadScene() {
        GameObject camera = SceneObject("Main Camera");
        Child(camera, "Transition Cover").AddComponent<SpriteRenderer>();
        camera.AddComponent<Camera>();
        Serialize(camera.AddComponent<GameCamera>(), "sky", new Material());

        SceneObject("Helix").AddComponent<Helix>();
        SceneObject("Helix Cylinder").AddComponent<HelixCylinder>();
        SceneObject("Ball").AddComponent<Ball>();
        SceneObject("Finish Line").AddComponent<FinishLine>();
        SceneObject("Object Hider").AddComponent<ObjectHider>();

        GameObject noAds = SceneObject("NoAdsButton");
        noAds.AddComponent<Button>().onClick.AddListener(noAds.AddComponent<NoAdsButton>().PressAdsButton);

        GameObject sound = SceneObject("SoundSettingBtn");
        GameObject icons = Child(sound, "Icons");
        Child(icons, "On").AddComponent<Image>();
        Child(icons, "Off").AddComponent<Image>();
        sound.AddComponent<Button>();
        sound.AddComponent<SoundSettingBtn>();

        SceneObject("AndroidAppRater").AddComponent<AndroidAppRater>();

        GameObject audio = SceneObject("Audio Manager");
        audio.AddComponent<AudioSource>();
        Serialize(audio.AddComponent<AudioManager>(), "clips", Enum.GetNames(typeof(SoundType)).Select(name => new AudioClip { name = name }).ToArray());

        SceneObject("UnityMainThreadDispatcher").AddComponent<UnityMainThreadDispatcher>();

        foreach (GameObject sceneObject in scene) {
            sceneObject.SetActive(true);
        }
    }

    private static GameObject SceneObject(string name) {
        GameObject sceneObject = new GameObject(name);
        sceneObject.SetActive(false);
        scene.Add(sceneObject);
        return sceneObject;
    }

    private static GameObject Child(GameObject parent, string name) {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    /// <summary>
    /// Sets a serialized private field, as the scene's deserializer does.
    /// </summary>
    private static void Serialize(Component component, string field, object value) {
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);
    }
}
