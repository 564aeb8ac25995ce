// The start: plays the Unity player's part, building each scene as the game loads it.
using System;
using System.Linq;
using FMOD.Studio;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Every limb's SpriteHandler gets this one instance as its broken sprite, so a test can check
    /// by reference that a hit limb shows it.
    /// </summary>
    public static readonly Sprite Broken = new();
    /// <summary>
    /// Build replaces this for every scene except PauseScene, which makes no hand, so during a
    /// pause it still refers to the game scene's hand.
    /// </summary>
    public static GameObject Hand;
    // Prefabs, made before any scene loads: no scene holds them.
    static readonly GameObject[] _patients = { Patient("PatientA"), Patient("PatientB") };
    /// <summary>
    /// Like the patients, these are not in any scene. The first Single load clears Engine.All,
    /// which drops them from the frame loop, but they stay referenced here.
    /// </summary>
    static readonly GameObject _signLeft = Half("SignLeft", null, -0.5f).gameObject, _signRight = Half("SignRight", null, 0.5f).gameObject;

    /// <summary>
    /// LoadScene raises sceneLoaded before it returns, so Build runs inside every load. The field
    /// initializers above run before this line subscribes, so making the prefabs builds no scene.
    /// </summary>
    static Program() => SceneManager.sceneLoaded += (scene, mode) => Build(scene.name);

    public static void Main()
    {
        Load("MenuScene");
        // Each input line is one step, and the loop ends when Application.Quit sets the flag or
        // input runs out. Axis values persist across lines, but a pressed name is seen only in the
        // first frame of its step, because Engine.Frame clears Input.pressed.
        for (string line; !Application.quit && (line = Console.ReadLine()) != null;)
        {
            // A bare number sets how many frames the step runs. For example, "Horizontal=1 10"
            // holds the stick right for ten frames; only a word with exactly one '=' counts as an
            // axis, and "Mouse_X=1" sets "Mouse X".
            var frames = 1;
            foreach (var word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
                if (word.Split('=') is [var axis, var value])
                    Input.axes[axis.Replace('_', ' ')] = float.Parse(value);
                else if (int.TryParse(word, out var count))
                    frames = count;
                else if (GameObject.Find(word)?.GetComponent<Button>() is Button button)
                    button.onClick?.Invoke();
                else
                    Input.pressed.Add(word);
            for (var i = 0; i < frames; i++)
                Engine.Frame();
            var menu = Find<MenuController>();
            var hand = Hand.transform;
            var sign = Find<SignHandler>()?._rbSign1 ?? Find<StartButton>()?._rb1;
            Console.WriteLine($"t={Time.time:0.00} scenes={string.Join(",", SceneManager.loaded)} hand=({hand.position.x:0.0},{hand.position.y:0.0}) "
                + $"{hand.eulerAngles.z:0} {string.Join(" ", Hand.GetComponent<Animator>().parameters.Select(p => $"{p.Key}={p.Value:0.00}"))} "
                + $"limbs={string.Join(",", All<LimbController>().Select(l => $"{l.name}:{l.limbState}"))} rep={RepHandler.Reputation:0.00} "
                + $"sign={sign?.bodyType} sounds={string.Join(",", EventInstance.Started)} "
                + $"menu={menu?._menuScreen.activeSelf} instructions={menu?._instructions.activeSelf} menuNumber={Find<ButtonController>()?._menuNumber} handActive={Hand.activeSelf} "
                + $"cursor={Cursor.visible} selected={Button.selected?.name} timeScale={Time.timeScale}");
        }
    }

    public static void Load(string sceneName)
    {
        // Single mode empties Engine.All and the loaded list, and Build makes the new scene before
        // LoadScene returns. The extra frame then runs Awake, OnEnable and Start, so callers see
        // initialised scripts.
        SceneManager.LoadScene(sceneName, LoadSceneMode.Single);
        Engine.Frame();
    }

    /// <summary>
    /// Unlike Engine.Live, this scans every object in Engine.All, including inactive ones. Find
    /// gives null for a class type when none exists.
    /// </summary>
    public static T[] All<T>() => Engine.All.Select(g => g.GetComponent<T>()).Where(c => c != null).ToArray();
    public static T Find<T>() => All<T>().FirstOrDefault();

    static Transform Make(string name, Transform parent = null, float x = 0, float y = 0, float radius = 0, string tag = null)
    {
        // A new object sits at the origin, so SetParent keeps it there in world space. The local
        // position is written after parenting, so x and y end up relative to the parent.
        var made = new GameObject(name) { tag = tag }.transform;
        made.SetParent(parent);
        made.localPosition = new Vector3(x, y, 0);
        if (radius > 0)
            Add<Collider2D>(made).radius = radius;
        return made;
    }

    static T Add<T>(Transform to) where T : Component, new() => to.gameObject.AddComponent<T>();

    static Button Click(string name, Action onClick, Transform parent = null)
    {
        var button = Add<Button>(Make(name, parent));
        button.onClick = onClick;
        return button;
    }

    static Rigidbody2D Half(string name, Transform sign, float x)
    {
        var half = Add<Rigidbody2D>(Make(name, sign, x));
        half.bodyType = RigidbodyType2D.Static;
        return half;
    }

    static void Build(string scene)
    {
        var scenes = new SceneController();
        if (scene == "PauseScene")
        {
            Click("Resume", () => { scenes.SetTimeScale(1); scenes.RemoveScene(scene); });
            Click("Menu", () => { scenes.SetTimeScale(1); scenes.ChangeScene("MenuScene"); });
            Click("Quit", scenes.QuitGame);
            return;
        }
        var hand = Make("Hand");
        Hand = hand.gameObject;
        Add<Animator>(hand);
        Add<Rigidbody2D>(hand);
        Add<Movement>(hand)._handSpeed = 5;
        Add<Direction>(hand)._joystickTolerance = 0.3f;
        var slap = Add<HitCharge>(hand);
        slap._audioClip = "event:/Slap";
        slap._hitArea = Make("HitArea", hand, 0, -0.5f);
        slap._hitSize = 3;
        slap._chargeSpeed = 2;
        slap._maxForce = 150;
        if (scene == "MenuScene")
        {
            var start = Add<StartButton>(Make("StartSign", null, 0, -2, 1, "Sign"));
            start._rb1 = Half("SignLeft", start.transform, -0.5f);
            start._rb2 = Half("SignRight", start.transform, 0.5f);
            start._scene = scenes;
            var canvas = Make("Canvas");
            Add<ButtonController>(canvas);
            var menu = Add<MenuController>(canvas);
            menu._hand = Hand;
            menu._menuScreen = Make("MenuScreen", canvas).gameObject;
            menu._buttons = Make("Buttons", menu._menuScreen.transform).gameObject;
            menu._instructions = Make("HowTo", menu._menuScreen.transform).gameObject;
            menu._instructions.SetActive(false);
            var buttons = menu._buttons.transform;
            Add<selectedIfController>(Click("Start", menu.StartGame, buttons).transform)._emptyButton = Click("Empty", null, canvas);
            Click("Instructions", menu.ShowInstructs, buttons);
            Click("Quit", menu.QuitGame, buttons);
            return;
        }
        var room = Make("Room");
        var roomAnimator = Add<Animator>(room);
        // A clip event calls its method on this object's scripts after the given delay. 2 s is 100
        // frames at the 0.02 step, so StopCharacter runs 100 frames after MoveIn plays, and
        // NewPatient 100 frames after ClearRoom.
        roomAnimator.clipEvents["MoveIn"] = ("StopCharacter", 2);
        roomAnimator.clipEvents["ClearRoom"] = ("NewPatient", 2);
        var events = Add<EventCollection>(room);
        events._wifeAnim = Add<Animator>(Make("Nurse"));
        events._patients = _patients;
        // Instantiate adds the copy to Engine.All and points its references, such as the foot's
        // limbToCopy, at the copy's own parts instead of the prefab's.
        events._characterMove = GameObject.Instantiate(_patients[0]).GetComponent<FollowTarget>();
        events._characterMove.SetTarget(room);
        roomAnimator.Play("MoveIn");
        var sign = Add<SignHandler>(Make("Sign", null, 3, -2, 1, "Sign"));
        Add<Animator>(sign.transform).clipEvents["Appear"] = ("ResetSign", 0);
        sign._event = events;
        sign._part1 = _signLeft;
        sign._part2 = _signRight;
        // Engine.Frame reports touches only when one side is a trigger. Limb and sign colliders
        // are not triggers, so among the colliders made here, only the bin produces
        // OnTriggerEnter2D.
        Make("Bin", null, 0, -8, 1, "Bin").GetComponent<Collider2D>().isTrigger = true;
        var bar = Make("RepBar");
        Add<Slider>(bar);
        Add<RepHandler>(bar);
        Add<menuManager>(Make("PauseMenu"))._scene = scenes;
        var tester = Add<slapTester>(Make("SlapTester"));
        tester.StartingPoint = new Vector2(0, 5);
        tester.EndPoint = new Vector2(0, -5);
        tester.force = 100;
        tester._slapKey = KeyCode.Space;
    }

    static GameObject Patient(string name)
    {
        var patient = Make(name, null, 0, -2);
        Add<FollowTarget>(patient);
        Limb(patient, "Arm", 0);
        // The inner call runs first, so Leg exists before Foot and Foot copies it. Children end up
        // ordered Arm, Leg, Foot; from (0,-2) they sit at world y -2, -3 and -4.
        Limb(patient, "Foot", -2, Limb(patient, "Leg", -1));
        return patient.gameObject;
    }

    static LimbController Limb(Transform patient, string name, float y, LimbController model = null)
    {
        // While its HingeJoint2D is enabled, Engine.Frame zeroes the limb's velocity every frame,
        // so the limb does not move on its own.
        var limb = Make(name, patient, 0, y, 0.4f);
        var controller = Add<LimbController>(limb);
        controller._audioClip = "event:/Break";
        controller.copyLimb = model != null;
        controller.limbToCopy = model;
        Add<LimbRandomizer>(limb);
        Add<Rigidbody2D>(limb);
        Add<HingeJoint2D>(limb);
        var sprite = Make("Sprite", limb);
        Add<SpriteRenderer>(sprite).sprite = new();
        Add<SpriteHandler>(sprite)._broken = Broken;
        Add<ParticleSystem>(Make("Blood", limb));
        return controller;
    }
}
