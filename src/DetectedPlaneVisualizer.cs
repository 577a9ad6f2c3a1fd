using GoogleARCore;
using UnityEngine;

/// <summary>
/// Shows one detected ARCore plane, at the plane's centre.
/// </summary>
public class DetectedPlaneVisualizer : MonoBehaviour
{
    private DetectedPlane m_DetectedPlane;

    public void Initialize(DetectedPlane plane)
    {
        m_DetectedPlane = plane;
        transform.position = plane.CenterPose.position;
    }

    public void DisableVisualization()
    {
        gameObject.SetActive(false);
    }
}
