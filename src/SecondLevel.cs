/*
 * Runs the cathedral clue search. On start it plays the guide's clue speech, and each frame it
 * turns the guide toward the camera. The first touch whose ray hits any collider plays the clue
 * music and shows the clue message. The next new touch hides that message, advances LevelManager
 * and destroys this object.
 */
using UnityEngine;

public class SecondLevel : MonoBehaviour
{
    Transform DorrodorTransform;
    MainController mainController;
    DORRODORAudioManager dorroDorAudioManager;
    Camera _firstPersonCamera;
    private Vector3 targetPositionScenario;
    private Vector3 targetPositionWorld;
    private int checkPoint;
    private bool rayCastAvailable = true;

    private void Awake()
    {
        mainController =  FindObjectOfType<MainController>();
        // Requires a PositionStabilizerMainDORRODOR in the scene, or this throws before Start.
        DorrodorTransform =  FindObjectOfType<PositionStabilizerMainDORRODOR>().gameObject.transform;
    }

    private void Start() 
    {
        _firstPersonCamera = FindObjectOfType<MainController>().FirstPersonCamera;
        dorroDorAudioManager = FindObjectOfType<DORRODORAudioManager>();
        dorroDorAudioManager.OnSpeechDone += ActionAfterSpeech;
        dorroDorAudioManager.PlayDORRODORSpeech(DORRODORAudioManager.DORRODORSpeech.cathederal_search_clue, true);
    }

    public void ActionAfterSpeech(string clipName)
    {
        
        checkPoint++;
        // Unsubscribing on the first callback means only the first finished speech increments
        // checkPoint.
        dorroDorAudioManager.OnSpeechDone -= ActionAfterSpeech;
    }

    private void Update() 
    {
        Vector3 targetPosition = _firstPersonCamera.transform.position - DorrodorTransform.position;
        // Flattening the direction limits the turn to yaw, so the guide never tilts up or down
        // toward the phone.
        targetPosition.y = 0;
        Quaternion rotation = Quaternion.LookRotation(targetPosition);

        // The factor deltaTime*2 eases the turn: at 60 frames per second it is about 0.033, so
        // each frame covers roughly 3% of the remaining angle.
        DorrodorTransform.rotation = Quaternion.Slerp(DorrodorTransform.rotation, rotation, Time.deltaTime*2);
        
        if (rayCastAvailable)
        {
            if (Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    Ray ray = _firstPersonCamera.ScreenPointToRay(Input.GetTouch(0).position);
                    RaycastHit hit;

                    if (Physics.Raycast(ray, out hit))
                    {
                        rayCastAvailable = false;
                        FindObjectOfType<AudioManager>().PlayBgmClues();
                        FindObjectOfType<UIController>().ShowMessageClue();
                        FindObjectOfType<UIController>().HideMessage();
                    }
                }
            }
        } 
        else
        {
            // rayCastAvailable flips in the frame of the hit, and a touch stays in the Began phase
            // for only one frame, so the finishing tap must be a new touch.
            if (Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    FindObjectOfType<UIController>().HideMessageClue();
                    FindObjectOfType<LevelManager>().CallLevelFinished();
                    Destroy(gameObject);
                }
            }
        }
    }

    private void LookToCamera()
    {
        
    }

    private void OnDestroy() 
    {
    }
}
