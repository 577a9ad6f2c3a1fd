/*
 * Waits, frame by frame, for a tracking session and the first augmented image in the Tracking
 * state, anchors at that image's centre pose and calls LevelManager.BeginScenario. While the
 * anchor exists Update returns at once, so the start is not repeated. GetImageAnchor gives null
 * before then, and PrepareSecondScenario calls DetectedPlaneGenerator.DisableVisualization.
 */
using System.Collections.Generic;
using GoogleARCore;
using UnityEngine;

/// <summary>
/// Anchors the tour to the first tracked augmented image and starts it there, once.
/// </summary>
public class MainController : MonoBehaviour
{
    public Camera FirstPersonCamera;

    private Anchor _imageAnchor;
    private List<AugmentedImage> _images = new List<AugmentedImage>();

    public Anchor GetImageAnchor()
    {
        return _imageAnchor;
    }

    private void Update()
    {
        if (_imageAnchor != null || Session.Status != SessionStatus.Tracking)
        {
            return;
        }
        Session.GetTrackables<AugmentedImage>(_images);
        foreach (AugmentedImage image in _images)
        {
            if (image.TrackingState == TrackingState.Tracking)
            {
                _imageAnchor = image.CreateAnchor(image.CenterPose);
                FindObjectOfType<LevelManager>().BeginScenario();
                return;
            }
        }
    }

    public void PrepareSecondScenario()
    {
        FindObjectOfType<DetectedPlaneGenerator>().DisableVisualization();
    }
}
