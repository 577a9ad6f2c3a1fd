// Stand-in for the ARCore SDK: the caller sets the session's status and detects its planes and images.
using System.Collections.Generic;
using UnityEngine;

namespace GoogleARCore;

public enum SessionStatus { None, Tracking }
public enum TrackingState { Tracking, Paused }
public enum TrackableQueryFilter { All, New }

public class Trackable
{
    public Pose CenterPose;
    public TrackingState TrackingState;
    internal int m_DetectedFrame;
}

public class DetectedPlane : Trackable { }

public class AugmentedImage : Trackable
{
    /// <summary>
    /// The anchor here is a plain object fixed at the pose, whereas ARCore keeps adjusting an
    /// anchor as tracking improves.
    /// </summary>
    public Anchor CreateAnchor(Pose pose)
    {
        Anchor anchor = new GameObject("Anchor").AddComponent<Anchor>();
        anchor.transform.position = pose.position;
        anchor.transform.rotation = pose.rotation;
        return anchor;
    }
}

public class Anchor : MonoBehaviour { }

public static class Session
{
    public static SessionStatus Status;
    static readonly List<Trackable> s_Trackables = new();

    // New in the next frame.
    public static void Detect(Trackable trackable) { trackable.m_DetectedFrame = Time.frameCount + 1; s_Trackables.Add(trackable); }
    public static void Reset() { Status = SessionStatus.None; s_Trackables.Clear(); }

    public static void GetTrackables<T>(List<T> trackables, TrackableQueryFilter filter = TrackableQueryFilter.All) where T : Trackable
    {
        trackables.Clear();
        foreach (Trackable t in s_Trackables)
            if (t is T found && (filter == TrackableQueryFilter.All || t.m_DetectedFrame == Time.frameCount)) trackables.Add(found);
    }
}
