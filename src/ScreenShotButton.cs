/*
 * Hooks a UI button so that it captures the full screen into a texture and saves it to the device
 * gallery through NativeGallery, or opens the app settings instead when permission is denied.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScreenShotButton : MonoBehaviour
{
    public Button imageButton;
    // Start is called before the first frame update
    void Start()
    {
        imageButton.onClick.AddListener(TakeScreenShot);
    }

    public void TakeScreenShot()
    {
        // Any state other than Denied goes ahead, and the save call itself reports the final
        // permission result.
        if (NativeGallery.CheckPermission() != NativeGallery.Permission.Denied)
        {
            StartCoroutine(TakeScreenshotAndSave());
        }
        else
        {
            NativeGallery.OpenSettings();
        }
    }

    IEnumerator TakeScreenshotAndSave()
    {
        // ReadPixels copies what has already been rendered, so the capture waits until the frame
        // is finished.
        yield return new WaitForEndOfFrame();

        Texture2D ss = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        ss.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        ss.Apply();

        // Save the image to Gallery/Photos
        NativeGallery.Permission result = NativeGallery.SaveImageToGallery( ss, "GalleryTest", "Myimg.png" );
        Debug.Log("Permission result: " + result );
        if (result == NativeGallery.Permission.Granted)
            AndroidMessages.ShowAndroidMessage("Screenshot saved !");

        // To avoid memory leaks
        Destroy( ss );
    }
}
