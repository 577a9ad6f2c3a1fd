/*
 * Drives the story through four numbered levels. CurrentLevel starts at the introduction, and each
 * CallLevelFinished call advances it by one and starts the matching scenario by instantiating that
 * level's prefab and sending messages, text indicators and sprites to the UIController. Clue
 * targets, a statue and a treasure are placed as children of the image anchor that MainController
 * supplies, offset by vectors set in the inspector. MainController is looked up in Start, so the
 * scenario and placement methods rely on Start having run. KillRaycastObject clears the clue
 * targets so that InitiateRaycastPosition creates fresh ones.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
    private GameObject _raycastObject;
    private GameObject _treasureObject;
    private GameObject _raycastObjectSmall;
    private GameObject _jesusObject;

    /// <summary>
    /// These level numbers are compared against CurrentLevel, and their order matches the one-step
    /// increments in CallLevelFinished.
    /// </summary>
    public static readonly short Level_Introduction = 0;
    public static readonly short Level_First = 1;
    public static readonly short Level_Second = 2;
    public static readonly short Level_Third = 3;
    public short CurrentLevel {get; private set;}
    /// <summary>
    /// Offsets in the image anchor's local space are added to a spawned object's local position:
    /// the cathedral offset for the second level, and the theatre offsets for the third level and
    /// for any other index.
    /// </summary>
    public Vector3 CathederalRaycastPosition;
    public Vector3 TheatreRaycastPosition;
    public Vector3 TheatreRaycastFinalPosition;

    public Vector3 FirstTargetPosition;

    public GameObject IntroductionLevel;
    public GameObject FirstLevel;
    public GameObject SecondLevel;
    public GameObject ThirdLevel;

    public GameObject RaycastPrefab;
    public GameObject TreasurePrefab;
    public GameObject RaycastPrefabSmall;
    public GameObject Inventory;

    public GameObject JesusPrefab;
    // MonoBehavior Logic
    MainController _mainController;

    private void Awake() 
    {
        CurrentLevel = Level_Introduction;
    }

    private void Start()
    {
        _mainController = FindObjectOfType<MainController>();
    }

    public event Action LevelFinished;
    
    public void ActionAfterHello(string clipName)
    {
        
    }

    public void CallLevelFinished()
    {
        // The counter is raised before the checks, so a call at the introduction (0) enters the
        // first level (1). Once CurrentLevel passes Level_Third, further calls match no branch and
        // only raise the counter.
        CurrentLevel++;
        if (CurrentLevel == LevelManager.Level_First)
        {
            Instantiate(FirstLevel);
            _mainController.PrepareSecondScenario();
            FindObjectOfType<UIController>().ShowMessage("Follow Ibn Khaldoun to the cathederal.");
            FindObjectOfType<UIController>().ShowTextIndicatorWithText("Follow Ibn Khaldoun", 12f);
            FindObjectOfType<UIController>().ShowSprite(UIController.Sprites.FollowDORRODOR, 12f, 0f);
        }
        else if (CurrentLevel == LevelManager.Level_Second)
        {
            BeginSecondScneario();
        }
        else if (CurrentLevel == LevelManager.Level_Third)
        {
            BeginThirdScenario();
        }
    }

    public void BeginScenario()
    {
        Instantiate(IntroductionLevel);
    }

    public void BeginSecondScneario()
    {
        // CurrentLevel is Level_Second when this is reached from CallLevelFinished, which selects
        // the cathedral placement.
        InitiateRaycastPosition(CurrentLevel);
        FindObjectOfType<UIController>().HideAllIndicators();
        FindObjectOfType<UIController>().ShowMessage("Search for the clue in the cathedral facade.");
        FindObjectOfType<UIController>().ShowTextIndicatorWithText("Point your phone to the Cathedral", 10f, "Please click on the clue when you find it");
        FindObjectOfType<UIController>().ShowSprite(UIController.Sprites.TouchHand, 10f, 0f);
        Instantiate(SecondLevel);
    }

    public void BeginThirdScenario()
    {
        FindObjectOfType<UIController>().HideAllIndicators();
        // Removes the statue placed by the second-level branch of InitiateRaycastPosition.
        Destroy(_jesusObject);
        FindObjectOfType<UIController>().ShowMessage("Collect all the Scrolls by clicking on them");
        FindObjectOfType<UIController>().ShowTextIndicatorWithText(" ", 10f ,"Follow the circles below !");
        Inventory.SetActive(true);
        Instantiate(ThirdLevel);
    }

    public void BeginAlternativeThirdScneario()
    {

    }

    /// <summary>
    /// Kills the raycast object.
    /// </summary>
    public void KillRaycastObject()
    {
        // Unity's overloaded equality treats destroyed objects as null, so after this the null
        // checks in InitiateRaycastPosition create a new raycast object.
        if (_raycastObject != null)
        {
            Destroy(_raycastObject);
        }
        if (_raycastObjectSmall != null)
        {
            Destroy(_raycastObjectSmall);
        }
    }

    public void InstantiateTreasure()
    {
        // The treasure is parented to the image anchor but moved to the camera's world position,
        // and its rotation is reset to the prefab's own.
        _treasureObject = Instantiate(TreasurePrefab, _mainController.GetImageAnchor().transform);
        _treasureObject.transform.position = _mainController.FirstPersonCamera.transform.position;
        _treasureObject.transform.rotation = TreasurePrefab.transform.rotation;
    }

    /// <summary>
    /// Initiates the raycast position.
    /// </summary>
    public void InitiateRaycastPosition(int index)
    {
        if (index == LevelManager.Level_Second)
        {
            if (_raycastObject == null)
            {
                _raycastObject = Instantiate(RaycastPrefab, _mainController.GetImageAnchor().transform);
            }
            // Placing the object at its parent's world position makes its local position zero, so
            // the sum below sets the local position to the offset itself. For an offset of (0, 2,
            // 5) it ends at (0, 2, 5) in anchor space.
            _raycastObject.transform.position = _mainController.GetImageAnchor().transform.position;
            _raycastObject.transform.localPosition = new Vector3(
                _raycastObject.transform.localPosition.x + CathederalRaycastPosition.x,
                _raycastObject.transform.localPosition.y + CathederalRaycastPosition.y,
                _raycastObject.transform.localPosition.z + CathederalRaycastPosition.z
            );
            // Unlike the raycast object, a new statue is instantiated on every call with this
            // index, and the field keeps only the latest one.
            _jesusObject = Instantiate(JesusPrefab, _mainController.GetImageAnchor().transform);
            _jesusObject.transform.position = _mainController.GetImageAnchor().transform.position;
            _jesusObject.transform.rotation = JesusPrefab.transform.rotation;
            _jesusObject.transform.localPosition = new Vector3(
                _jesusObject.transform.localPosition.x + CathederalRaycastPosition.x,
                _jesusObject.transform.localPosition.y + CathederalRaycastPosition.y,
                _jesusObject.transform.localPosition.z + CathederalRaycastPosition.z
            );
        }
        else if (index == LevelManager.Level_Third)
        {
            if (_raycastObject  == null) {
                _raycastObject = Instantiate(RaycastPrefab, _mainController.GetImageAnchor().transform);
            }
            _raycastObject.transform.position = _mainController.GetImageAnchor().transform.position;
            _raycastObject.transform.localPosition = new Vector3(
                _raycastObject.transform.localPosition.x + TheatreRaycastPosition.x,
                _raycastObject.transform.localPosition.y + TheatreRaycastPosition.y,
                _raycastObject.transform.localPosition.z + TheatreRaycastPosition.z
            );
        }
        else
        {
            // Every other index, including the introduction and the first level, creates a new
            // small target on each call.
            _raycastObjectSmall = 
            Instantiate(RaycastPrefabSmall, _mainController.GetImageAnchor().transform);
            _raycastObjectSmall.transform.position = _mainController.GetImageAnchor().transform.position;
            _raycastObjectSmall.transform.localPosition = new Vector3(
                _raycastObjectSmall.transform.localPosition.x + TheatreRaycastFinalPosition.x,
                _raycastObjectSmall.transform.localPosition.y + TheatreRaycastFinalPosition.y,
                _raycastObjectSmall.transform.localPosition.z + TheatreRaycastFinalPosition.z
            );
        }
    }
}
