/*
 * Drives the game in xUnit tests through the Engine class. Each test loads a scene via
 * Program.Load, sets axes or pressed names in the static Input tables, steps Engine.Frame, and
 * then asserts on component fields, started sounds or the loaded scene list. Engine, input, time
 * scale and reputation are all static and shared between tests, so every test begins with Load,
 * which resets them. Time.time is not reset there; it keeps rising by 0.02 × Time.timeScale per
 * frame, so 50 frames make one second.
 */
using System.Linq;
using FMOD.Studio;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    static Transform Hand => Program.Hand.transform;

    /// <summary>
    /// Program.Load leaves these statics alone, so without this the values from an earlier test
    /// would carry over.
    /// </summary>
    static void Load(string scene = "GameScene")
    {
        Input.axes.Clear();
        Time.timeScale = 1;
        Application.quit = false;
        RepHandler.Reputation = -1;
        EventInstance.Started.Clear();
        Program.Load(scene);
    }

    static void Run(int frames = 1, string press = null)
    {
        // The name counts only in the first of the frames, because Engine.Frame clears
        // Input.pressed. A null press adds a null entry that matches no key.
        Input.pressed.Add(press);
        for (var i = 0; i < frames; i++)
            Engine.Frame();
    }

    static void Slap()
    {
        Input.axes["Vertical2"] = 1;
        Time.time = 0;
        Run();
        Run(1, "Fire1");
    }

    static void Click(string button) => GameObject.Find(button).GetComponent<Button>().onClick();

    static LimbController Limb(string name) => Program.All<LimbController>().First(l => l.name == name);

    [Fact]
    public void LeftStickMovesTheHand()
    {
        Load();
        Input.axes["Horizontal"] = 1;
        // 10 frames at hand speed 5 and 0.02 s per frame: 5 × 0.02 × 10 = 1 unit.
        Run(10);
        Assert.Equal(1, Hand.position.x, 3);
    }

    [Fact]
    public void RightStickTurnsTheHand()
    {
        Load();
        // 0.2 is below the 0.3 joystick tolerance set in Program.Build, so the hand is expected
        // not to turn.
        Input.axes["Horizontal2"] = 0.2f;
        Run();
        Assert.Equal(0, Hand.eulerAngles.z);
        Input.axes["Horizontal2"] = 1;
        Run();
        Assert.Equal(-90, Hand.eulerAngles.z, 3);
    }

    [Fact]
    public void SlapHitsTheLimbsInReach()
    {
        Load();
        Run(1, "Fire1");
        Limb("Leg").limbState = 1;
        Slap();
        Assert.Equal(new[] { "event:/Slap", "event:/Break" }, EventInstance.Started);
        Assert.Equal(-6, Hand.position.y);
        Assert.Equal((2, 0), (Limb("Arm").limbState, Limb("Leg").limbState));
    }

    [Fact]
    public void HitLimbBreaksMendsAndTearsOffIntoTheBin()
    {
        Load();
        RepHandler.Reputation = 1;
        var leg = Limb("Leg");
        var foot = Limb("Foot");
        leg.HitLimb(90);
        foot.HitLimb(90);
        Run();
        Assert.Equal(1, foot.limbState);
        Assert.Equal(0.22f, RepHandler.Reputation, 4);
        leg.HitLimb(50);
        foot.HitLimb(120);
        Run();
        Assert.Equal((0, 2, true), (leg.limbState, foot.limbState, foot.GetComponentInChildren<ParticleSystem>().isPlaying));
        Assert.Equal(0.14f, RepHandler.Reputation, 4);
        foot.ApplyForce(new Vector2(0, -150));
        Run(30);
        Assert.DoesNotContain(foot.gameObject, Engine.All);
    }

    [Fact]
    public void LimbsStartBrokenByChance()
    {
        Load();
        RepHandler.Reputation = 3;
        // Calls Program.Load directly, so the reputation of 3 is not reset to -1 before the new
        // scene's limbs are set up.
        Program.Load("GameScene");
        Assert.All(Program.All<LimbController>(), limb => Assert.Equal(1, limb.limbState));
    }

    [Fact]
    public void ReputationIsClampedOnTheBar()
    {
        Load();
        // 1.5 is above the slider's default maxValue of 1.
        RepHandler.Reputation = 1.5f;
        Run();
        Assert.Equal(1, Program.Find<Slider>().value);
    }

    [Fact]
    public void LimbSpriteShowsStateAndReach()
    {
        Load();
        var leg = Limb("Leg");
        var sprite = leg.GetComponentInChildren<SpriteRenderer>();
        leg.HitLimb(90);
        Run();
        Assert.Same(Program.Broken, sprite.sprite);
        Assert.Equal(new Color(1, 0.35f, 0.35f), sprite.color);
        // Moving the hand 3 units left is expected to take the leg out of reach, so its tint
        // returns to white.
        Hand.position = new Vector3(-3, 0, 0);
        Run();
        Assert.Equal(new Color(1, 1, 1), sprite.color);
    }

    [Fact]
    public void PatientsComeAndGo()
    {
        Load();
        var events = Program.Find<EventCollection>();
        var patient = events._characterMove.transform;
        events.transform.position = new Vector3(1, 0, 0);
        // 105 frames pass the 100-frame (2 s) MoveIn event, so StopCharacter has run before the
        // room moves back and the patient stays at x = 1.
        Run(105);
        events.transform.position = default;
        Run();
        Assert.Equal(1, patient.position.x);
        events.ClearRoom();
        Run(105);
        // The newest copying limb's model must be a child of the current patient, which shows
        // Instantiate remapped the reference into the copy.
        var model = Program.All<LimbController>().Last(limb => limb.copyLimb).limbToCopy;
        Assert.Same(events._characterMove.transform, model.transform.parent);
    }

    [Fact]
    public void SignAppearsBreaksAndIsRebuilt()
    {
        Load();
        var sign = Program.Find<SignHandler>();
        // 260 frames is 5.2 s of game time; after it, the hand is moved onto the sign at x = 3.
        Run(260);
        var left = sign._rbSign1;
        Hand.position = new Vector3(3, 0, 0);
        Slap();
        Assert.True(left.velocity.x < 0);
        Assert.Equal("ClearRoom", Program.Find<EventCollection>().GetComponent<Animator>().state);
        Run(601);
        Assert.DoesNotContain(left.gameObject, Engine.All);
    }

    [Fact]
    public void StartSignLoadsTheGame()
    {
        Load("MenuScene");
        Click("Start");
        Slap();
        // After the slap, 70 frames still show only the menu, and by 80 frames a Single load has
        // replaced it with the game scene.
        Run(70);
        Assert.Equal(new[] { "MenuScene" }, SceneManager.loaded);
        Run(10);
        Assert.Equal(new[] { "GameScene" }, SceneManager.loaded);
    }

    [Fact]
    public void PauseButtonsChangeScenes()
    {
        Load();
        Run(1, "Cancel");
        Click("Resume");
        Assert.Equal((false, 1f), (new SceneController().isHere("PauseScene"), Time.timeScale));
        Run(1, "Cancel");
        Click("Quit");
        Assert.True(Application.quit);
        Click("Menu");
        Assert.Equal(new[] { "MenuScene" }, SceneManager.loaded);
    }

    [Fact]
    public void CancelPausesAndResumes()
    {
        Load();
        Run(1, "Cancel");
        Assert.Equal(0, Time.timeScale);
        Run(1, "Cancel");
        Assert.Equal(new[] { "GameScene" }, SceneManager.loaded);
    }

    [Fact]
    public void OverlayMenuShowsAndHides()
    {
        Load("MenuScene");
        var menu = Program.Find<MenuController>();
        Assert.False(Program.Hand.activeSelf);
        Click("Start");
        Assert.Equal((false, true), (menu._menuScreen.activeSelf, Program.Hand.activeSelf));
        Run(1, "Escape");
        Click("Instructions");
        Assert.False(menu._buttons.activeSelf);
        Run(1, "Cancel");
        Assert.True(menu._buttons.activeSelf);
        Click("Quit");
        Assert.True(Application.quit);
    }

    [Fact]
    public void ArrowKeysCountTheMenuNumber()
    {
        Load("MenuScene");
        var buttons = Program.Find<ButtonController>();
        Run(1, "DownArrow");
        Run(1, "DownArrow");
        Assert.Equal(1, buttons._menuNumber);
        Run(1, "UpArrow");
        Assert.Equal(2, buttons._menuNumber);
        Run(1, "UpArrow");
        Assert.Equal(1, buttons._menuNumber);
    }

    [Fact]
    public void MouseAndKeysSelectButtons()
    {
        Load("MenuScene");
        Input.axes["Mouse X"] = 1;
        Run();
        Assert.Equal((true, "Empty"), (Cursor.visible, Button.selected.name));
        Input.axes["Mouse X"] = 0;
        Input.axes["Vertical"] = 1;
        Run();
        Assert.Equal((false, "Start"), (Cursor.visible, Button.selected.name));
    }

    [Fact]
    public void SlapTesterSlapsItsLine()
    {
        Load();
        // Space is the tester's _slapKey from Program.Build, and its line runs along x = 0 through
        // the patient's column.
        Run(1, "Space");
        Assert.Equal(1, Limb("Arm").limbState);
        Assert.Equal(100, Program.Find<slapTester>().force);
    }
}
