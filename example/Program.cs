// Unity's part: lays out the scene, art left blank, and runs the tour, printing what the player sees and hears.
using GoogleARCore;
using UnityEngine;
using UnityEngine.UI;
using static UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// Each call makes a new named object that joins the scene at once, so the FindObjectOfType
    /// lookups in Main and Step find it by type.
    /// </summary>
    static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();
    /// <summary>
    /// The clip holds seconds × 44100 samples at 44100 Hz, so its length is the given seconds:
    /// Clip("bgmclues", 60) makes 2,646,000 samples, 60 s.
    /// </summary>
    static AudioClip Clip(string name, int seconds) => AudioClip.Create(name, seconds * 44100, 2, 44100, false);

    public static void BuildScene()
    {
        Camera camera = Add<Camera>("Camera");
        camera.gameObject.AddComponent<CameraController>();
        // The camera's sphere does not block taps, since a ray that starts inside a collider
        // misses it; Main hands this collider to the portal's OnTriggerEnter.
        camera.gameObject.AddComponent<Collider>();
        Add<MainController>("MainController").FirstPersonCamera = camera;
        // A prefab is taken out of the scene, so neither it nor its components are found or
        // updated until Instantiate copies it into the scene.
        GameObject plane = Engine.Prefab("Plane");
        plane.AddComponent<DetectedPlaneVisualizer>();
        Add<DetectedPlaneGenerator>("Planes").DetectedPlanePrefab = plane;
        Add<PositionStabilizerMainDORRODOR>("DORRODOR").transform.position = new Vector3(1, -1, 3);
        AudioManager audio = Add<AudioManager>("Audio");
        audio.Source = audio.gameObject.AddComponent<AudioSource>();
        // Clips are looked up by name with Array.Find, so these names must match the strings
        // passed to AudioManager.Play, such as "bgmclues" in PlayBgmClues.
        audio.Clips = new[] { Clip("narratorfirstmission", 20), Clip("bgmclues", 60) };
        DORRODORAudioManager speech = Add<DORRODORAudioManager>("Speech");
        speech.Source = speech.gameObject.AddComponent<AudioSource>();
        // The name must equal the enum member's text, because PlayDORRODORSpeech searches by
        // speech.ToString(); the 5 s length is how long NotifyWhenDone waits.
        speech.Speeches = new[] { Clip("cathederal_search_clue", 5) };

        UIController ui = Add<UIController>("UI");
        ui.MessageText = Add<Text>("Message");
        ui.ClueImage = Add<Image>("Clue");
        ui.ClueImage.gameObject.SetActive(false);
        ui.IndicatorText = Add<Text>("Indicator");
        ui.IndicatorImage = Add<Image>("IndicatorImage");
        // The order must follow UIController.Sprites, which ShowSprite uses as the index: 0 is
        // FollowDORRODOR, 1 is TouchHand.
        ui.IndicatorSprites = new[] { new Sprite { name = "FollowDORRODOR" }, new Sprite { name = "TouchHand" } };

        LevelManager levels = Add<LevelManager>("Levels");
        levels.IntroductionLevel = Engine.Prefab("IntroductionLevel");
        levels.FirstLevel = Engine.Prefab("FirstLevel");
        levels.SecondLevel = Engine.Prefab("SecondLevel");
        levels.SecondLevel.AddComponent<SecondLevel>();
        levels.ThirdLevel = Engine.Prefab("ThirdLevel");
        levels.RaycastPrefab = Engine.Prefab("ClueTarget");
        levels.RaycastPrefab.AddComponent<Collider>();
        levels.RaycastPrefabSmall = Engine.Prefab("ClueTargetSmall");
        levels.RaycastPrefabSmall.AddComponent<Collider>().radius = 0.2f;
        levels.JesusPrefab = Engine.Prefab("Statue");
        levels.TreasurePrefab = Engine.Prefab("Treasure");
        levels.Inventory = new GameObject("Inventory");
        levels.Inventory.SetActive(false);
        levels.CathederalRaycastPosition = new Vector3(0, 0, 9);
        levels.TheatreRaycastPosition = new Vector3(3, 0, 6);
        levels.TheatreRaycastFinalPosition = new Vector3(3, 1, 6);

        Add<NarratorLevel>("Narrator");
        Add<DimensialTransport>("Portal").materials = new[] { new Material(), new Material() };
        ScreenShotButton button = Add<ScreenShotButton>("ScreenShot");
        button.imageButton = button.gameObject.AddComponent<Button>();
    }

    public static void Main()
    {
        BuildScene();
        LevelManager levels = FindObjectOfType<LevelManager>();
        Session.Status = SessionStatus.Tracking;
        // A detected trackable counts as new only in the frame after this call, so Step's frame is
        // the one that sees it.
        Session.Detect(new DetectedPlane { CenterPose = new Pose(new Vector3(0, -1, 2), Quaternion.identity) });
        Step("A plane is detected");
        // Its TrackingState stays at the default, Tracking, so MainController anchors the tour at
        // (0, 0, 1) on the next frame.
        Session.Detect(new AugmentedImage { CenterPose = new Pose(new Vector3(0, 0, 1), Quaternion.identity) });
        Step("The image is tracked: introduction");
        levels.CallLevelFinished(); // as the introduction level would
        FindObjectOfType<NarratorLevel>().PlayNarrator(NarratorLevel.NarratorPhases.FirstMission);
        Step("First level, 2 s on", 2);
        levels.CallLevelFinished(); // as the first level would
        Step("At the cathedral");
        Engine.Tap(0, 0);
        Step("A tap on the sky");
        Engine.Tap(Screen.width / 2, Screen.height / 2);
        Step("A tap on the clue");
        Engine.Tap(0, 0);
        Step("The next tap");
        // Axes persist until cleared, so the whole one-second frame reads 2; Clear sets GetAxis
        // back to 0.
        Input.axes["Vertical"] = 2;
        Step("Walking for a second", 1);
        Input.axes.Clear();
        FindObjectOfType<DimensialTransport>().gameObject.SendMessage("OnTriggerEnter", FindObjectOfType<Camera>().gameObject.GetComponent<Collider>());
        Step("Through the portal");
        FindObjectOfType<ScreenShotButton>().imageButton.onClick.Invoke();
        Step("Screenshot clicked");
    }

    /// <summary>
    /// Advances exactly one frame of the given length, then prints what that frame left on screen.
    /// </summary>
    static void Step(string step, float seconds = 0.02f)
    {
        Engine.Frame(seconds);
        UIController ui = FindObjectOfType<UIController>();
        // The indicator joins its two lines with a newline, replaced to keep the printout on one
        // line; ?. keeps a null text or sprite null.
        System.Console.WriteLine($"== {step}: level {FindObjectOfType<LevelManager>().CurrentLevel}\n   message: "
            + $"{Shown(ui.MessageText, ui.MessageText.text)} | clue: {Shown(ui.ClueImage, "shown")} | indicator: "
            + $"{Shown(ui.IndicatorText, ui.IndicatorText.text?.Replace("\n", " / "))} | sprite: {Shown(ui.IndicatorImage, ui.IndicatorImage.sprite?.name)}"
            + $"\n   planes shown: {FindObjectsOfType<DetectedPlaneVisualizer>().Length} | camera at {FindObjectOfType<Camera>().transform.position}"
            + $" | stencil {FindObjectOfType<DimensialTransport>().materials[0].GetInt("_StencilTest")}");
    }

    /// <summary>
    /// Reads activeSelf, so "-" means the part itself was hidden.
    /// </summary>
    static string Shown(Component part, string text) => part.gameObject.activeSelf ? text : "-";
}
