/*
 * Drives the tour through the scripted engine with xUnit and checks positions, visibility and
 * printed lines. The constructor clears the static scene, session and axes, sends console output
 * to a buffer, builds the example scene and runs one frame, so Start has run before each test
 * acts. Copy finds the one clone of a prefab by its "(Clone)" suffix, and Near compares vectors by
 * their two-decimal text.
 */
using System.IO;
using System.Linq;
using GoogleARCore;
using UnityEngine;
using Xunit;
using static UnityEngine.Object;

// The stand-ins hold static state: one test at a time, each from an empty scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TourTests
{
    readonly StringWriter _output = new();
    readonly LevelManager _levels;
    readonly UIController _ui;

    public TourTests()
    {
        Engine.Clear();
        Session.Reset();
        // Redirected before the scene is built, so every line the test prints lands in _output for
        // the Contains and Empty checks.
        System.Console.SetOut(_output);
        Program.BuildScene();
        Engine.Frame();
        _levels = FindObjectOfType<LevelManager>();
        _ui = FindObjectOfType<UIController>();
    }

    /// <summary>
    /// Only active scene objects are searched; null means no clone, and a second clone of the same
    /// prefab makes SingleOrDefault throw.
    /// </summary>
    static Transform Copy(string prefab) => FindObjectsOfType<Transform>().SingleOrDefault(t => t.gameObject.name == prefab + "(Clone)");
    /// <summary>
    /// Equal text after rounding: 0.999 passes as 1.00, 0.994 does not.
    /// </summary>
    static void Near(float x, float y, float z, Vector3 actual) => Assert.Equal(new Vector3(x, y, z).ToString(), actual.ToString());
    static int Planes() => FindObjectsOfType<DetectedPlaneVisualizer>().Length;

    static Anchor StartTour()
    {
        Session.Status = SessionStatus.Tracking;
        // Both are new in the next frame; the image's pose puts the anchor at (0, 0, 1), and the
        // expected target positions below are offset by it.
        Session.Detect(new DetectedPlane());
        Session.Detect(new AugmentedImage { CenterPose = new Pose(new Vector3(0, 0, 1), Quaternion.identity) });
        Engine.Frame();
        return FindObjectOfType<MainController>().GetImageAnchor();
    }

    [Fact]
    public void CameraMoves()
    {
        Input.axes["Vertical"] = 2;
        // The check expects 2 × 0.5 = 1 unit along z from the camera's start at the origin.
        Engine.Frame(0.5f);
        Near(0, 0, 1, FindObjectOfType<Camera>().transform.position);
    }

    [Fact]
    public void PlanesShownWhileTrackingAndEnabled()
    {
        Session.Detect(new DetectedPlane());
        Engine.Frame();
        Assert.Equal(0, Planes());
        Session.Status = SessionStatus.Tracking;
        Session.Detect(new DetectedPlane { CenterPose = new Pose(new Vector3(1, -1, 2), Quaternion.identity) });
        Engine.Frame();
        Engine.Frame();
        Near(1, -1, 2, FindObjectOfType<DetectedPlaneVisualizer>().transform.position);
        FindObjectOfType<DetectedPlaneGenerator>().DisableVisualization();
        Session.Detect(new DetectedPlane());
        Engine.Frame(1);
        Assert.Equal(1, Planes());
        Engine.Frame(0.5f);
        Assert.Equal(0, Planes());
        FindObjectOfType<DetectedPlaneGenerator>().EnableVisualization();
        Session.Detect(new DetectedPlane());
        Engine.Frame();
        Assert.Equal(1, Planes());
    }

    [Fact]
    public void PortalSwitchesStencil()
    {
        DimensialTransport portal = FindObjectOfType<DimensialTransport>();
        foreach (int stencil in new[] { 3, 6, 3 })
        {
            Assert.All(portal.materials, m => Assert.Equal(stencil, m.GetInt("_StencilTest")));
            // FindObjectOfType<Collider> gives the camera's, the first collider in scene order;
            // each entry is expected to flip every material's _StencilTest from 3 to 6 and back.
            portal.gameObject.SendMessage("OnTriggerEnter", FindObjectOfType<Collider>());
        }
    }

    [Fact]
    public void ImageStartsTourOnce()
    {
        Near(0, 0, 1, StartTour().transform.position);
        Engine.Frame();
        Assert.NotNull(Copy("IntroductionLevel"));
    }

    [Fact]
    public void LevelsFollowUpToThird()
    {
        StartTour();
        _levels.CallLevelFinished();
        Engine.Frame(2);
        Assert.NotNull(Copy("FirstLevel"));
        Assert.Equal(0, Planes());
        Assert.Equal("FollowDORRODOR", _ui.IndicatorImage.sprite.name);
        _levels.CallLevelFinished();
        // (0, 0, 10) is CathederalRaycastPosition (0, 0, 9) shifted by the anchor's (0, 0, 1).
        Near(0, 0, 10, Copy("ClueTarget").position);
        Near(0, 0, 10, Copy("Statue").position);
        Assert.NotNull(Copy("SecondLevel"));
        _levels.CallLevelFinished();
        _levels.CallLevelFinished();
        Engine.Frame();
        Assert.Null(Copy("Statue"));
        Assert.True(_levels.Inventory.activeSelf);
        Assert.NotNull(Copy("ThirdLevel"));
    }

    [Fact]
    public void ClueTargetsPlacedAndRemadeAfterKill()
    {
        StartTour();
        _levels.InitiateRaycastPosition(LevelManager.Level_Second);
        _levels.InitiateRaycastPosition(7);
        // (3, 1, 7) is TheatreRaycastFinalPosition (3, 1, 6) plus the anchor's (0, 0, 1); the
        // later (3, 0, 7) comes likewise from TheatreRaycastPosition.
        Near(3, 1, 7, Copy("ClueTargetSmall").position);
        _levels.KillRaycastObject();
        Engine.Frame();
        Assert.Single(FindObjectsOfType<Collider>());
        _levels.InitiateRaycastPosition(LevelManager.Level_Third);
        Near(3, 0, 7, Copy("ClueTarget").position);
    }

    [Fact]
    public void TreasureAtCameraUnderAnchor()
    {
        Anchor anchor = StartTour();
        anchor.transform.rotation = Quaternion.LookRotation(new Vector3(1, 0, 0));
        FindObjectOfType<Camera>().transform.position = new Vector3(1, 2, 3);
        _levels.InstantiateTreasure();
        Assert.Same(anchor.transform, Copy("Treasure").parent);
        Near(1, 2, 3, Copy("Treasure").position);
        // The anchor faces +x, a 90° turn, yet the treasure's forward must stay (0, 0, 1) in the
        // world, so its local rotation has to undo that turn.
        Near(0, 0, 1, Copy("Treasure").rotation * new Vector3(0, 0, 1));
    }

    [Fact]
    public void CathedralClueThenFinish()
    {
        StartTour();
        _levels.CallLevelFinished();
        _levels.CallLevelFinished();
        Engine.Frame(0.5f);
        // The guide at (1, -1, 3) is expected to have turned its forward toward negative z, where
        // the camera at the origin lies.
        Assert.True((FindObjectOfType<PositionStabilizerMainDORRODOR>().transform.rotation * new Vector3(0, 0, 1)).z < 0);
        // Relative to the camera, the corner tap's ray leans about (-0.32, -0.58, 1) before
        // normalizing, well off the centre line, so the clue stays hidden.
        Engine.Tap(0, 0);
        Assert.False(_ui.ClueImage.gameObject.activeSelf);
        // The centre tap runs along the camera's forward axis into the target's sphere; the
        // camera's own sphere is skipped because the ray starts inside it.
        Engine.Tap(Screen.width / 2, Screen.height / 2);
        Assert.Contains("cathederal_search_clue\nAudio: playing bgmclues", _output.ToString());
        Assert.True(_ui.ClueImage.gameObject.activeSelf && !_ui.MessageText.gameObject.activeSelf);
        Engine.Tap(0, 0);
        Assert.False(_ui.ClueImage.gameObject.activeSelf);
        Assert.Equal(LevelManager.Level_Third, _levels.CurrentLevel);
        Assert.Null(Copy("SecondLevel"));
    }

    [Fact]
    public void NarratorPlaysFirstMission()
    {
        NarratorLevel narrator = FindObjectOfType<NarratorLevel>();
        narrator.PlayNarrator(NarratorLevel.NarratorPhases.Intro);
        Assert.Empty(_output.ToString());
        narrator.PlayNarrator(NarratorLevel.NarratorPhases.FirstMission);
        Assert.Contains("playing narratorfirstmission (loop)", _output.ToString());
    }

    [Theory]
    [InlineData(NativeGallery.Permission.Granted, "Screenshot saved !", true)]
    [InlineData(NativeGallery.Permission.Denied, "settings opened", false)]
    public void ScreenshotSavedUnlessDenied(NativeGallery.Permission permission, string shown, bool saved)
    {
        if (Directory.Exists("GalleryTest")) Directory.Delete("GalleryTest", true);
        NativeGallery.permission = permission;
        FindObjectOfType<ScreenShotButton>().imageButton.onClick.Invoke();
        Engine.Frame();
        Assert.Contains(shown, _output.ToString());
        Assert.Equal(saved, File.Exists("GalleryTest/Myimg.png"));
    }

    [Fact]
    public void TimedIndicatorHides()
    {
        _ui.ShowTextIndicatorWithText("Look", 1);
        Engine.Frame(0.5f);
        Assert.True(_ui.IndicatorText.gameObject.activeSelf);
        Engine.Frame(0.6f);
        // The indicator is due to hide at start + 1 s: at +0.5 it shows, at +1.1 it is hidden.
        Assert.False(_ui.IndicatorText.gameObject.activeSelf);
    }
}
