using UnityEngine;

/// <summary>
/// Shows Android toasts through Unity's Java bridge.
/// </summary>
public static class AndroidMessages
{
    public static void ShowAndroidMessage(string message)
    {
        AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        // A toast must be made on the activity's UI thread.
        activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            new AndroidJavaClass("android.widget.Toast").CallStatic<AndroidJavaObject>("makeText", activity, message, 0).Call("show");
        }));
    }
}
