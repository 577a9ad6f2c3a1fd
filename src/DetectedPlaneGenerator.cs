/*
 * Spawns a visual object for each AR plane the session reports as newly detected, parents it under
 * this object and hands the plane to its visualizer. Spawning runs only while visualization is
 * enabled and the session is tracking. Disabling stops new spawns and, after a 1.2 second delay,
 * switches off the visualizer on every plane object spawned so far.
 */
using System.Collections;
using System.Collections.Generic;
using GoogleARCore;
using UnityEngine;

public class DetectedPlaneGenerator : MonoBehaviour
{
    public GameObject DetectedPlanePrefab;

    private List<GameObject> m_PlaneObjects = new List<GameObject>();

    private List<DetectedPlane> m_NewPlanes = new List<DetectedPlane>();

    private bool m_Enabled = true;

    public void EnableVisualization()
    {
        m_Enabled = true;
    }

    public void DisableVisualization()
    {
        m_Enabled = false;
        StartCoroutine(FadeOutPlane());
    }

    private IEnumerator FadeOutPlane()
    {
        yield return new WaitForSeconds(1.2f);
        foreach (GameObject planeObject in m_PlaneObjects)
        {
            planeObject.GetComponent<DetectedPlaneVisualizer>().DisableVisualization();
        }
    }

    /// <summary>
    /// The Unity Update method.
    /// </summary>
    public void Update()
    {
        if (m_Enabled == false)
        {
            return;
        }
        // Only look for new planes while the session is tracking.
        if (Session.Status != SessionStatus.Tracking)
        {
            return;
        }
        // The New filter asks only for planes first detected since the last frame, so each plane
        // gets one spawned object.
        Session.GetTrackables<DetectedPlane>(m_NewPlanes, TrackableQueryFilter.New);
        for (int i = 0; i < m_NewPlanes.Count; i++)
        {
            GameObject planeObject = Instantiate(DetectedPlanePrefab, Vector3.zero, Quaternion.identity,
                transform);
            planeObject.GetComponent<DetectedPlaneVisualizer>().Initialize(m_NewPlanes[i]);
            m_PlaneObjects.Add(planeObject);
        }
    }
}
