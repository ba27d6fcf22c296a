//* @file                   SharingManager.cs
//* @brief                  manages sharing functionality to other social platforms.              
//* @date                   20-Aug-2018
using System.Collections;
using System.IO;
using UnityEngine;

public class SharingManager : MonoBehaviour
{
    private const string screenShotName = "2048Canvas.png";
    /// <summary>
    /// Stays empty until OnEnable builds it under the persistent data folder.
    /// </summary>
    string path = string.Empty;

    public static SharingManager Instance
    {
        get
        {
            return FindObjectOfType<SharingManager>();
        }
    }

    void OnEnable()
    {
        path = Path.Combine(Application.persistentDataPath, screenShotName);
    }

    #region Public Method
    /// <summary>
    /// This function is called when pressed share button.
    /// </summary>
    public void ShareImage()
    {
        // The coroutine runs on this component, so disabling its object stops the capture partway,
        // possibly with the game UI still hidden.
        StartCoroutine(CaptureCanvas());
    }

    #endregion

    /// <summary>
    /// This coroutine captures the game canvas and shares it.
    /// </summary>
    /// <returns></returns>
    public IEnumerator CaptureCanvas()
    {
        // An old screenshot is removed first so the wait loop below can tell when the new file has
        // been written.
        if (File.Exists(path))
        {
            DebugLogger.LogDebug("Deleting screenshot", this);
            File.Delete(path);
        }

        // Checks once per frame until the deletion is visible.
        while (File.Exists(path)) 
        {
            yield return null;
        }

        //Hide game ui
        GameManager.Instance.EnableUI(false);

        // Waits until the frame with the hidden UI has finished rendering before capturing.
        yield return new WaitForEndOfFrame();

        RenderToTexture renderToTexture = Camera.main.GetOrAddComponent<RenderToTexture>();

        //render game ui to texture
        renderToTexture.CaptureCanvas(path);

        //wait for image async saving complete
        while (!File.Exists(path))
        {
            // Saving is asynchronous, so the file's appearance marks completion; the UI stays
            // hidden until then.
            yield return null;
        }

        //Active game ui
        GameManager.Instance.EnableUI(true);

        DebugLogger.LogDebug("File Exists? " + File.Exists(path), string.Empty, null);

        //Share according to platform.
        ShareNative("I Scored " + ScoreTracker.Instance.Score + " points at 2048, a game where you join numbers to score high! @2048_game",
          "https://play.google.com/store/apps/details?id=com.telbetor.play2048", path);
    }

    /// <summary>
    /// Delete screenshot when the application resumes.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        // On resume after sharing, the screenshot file is removed; the next share creates it
        // again.
        if (!pause && File.Exists(path))
        {
            DebugLogger.LogDebug("Deleting Screenshot OnApplication Pause", this);
            File.Delete(path);
        }
    }

    //For android
    private void ShareNative(string title, string text, string path)
    {
        // Builds an Android send intent of image type whose text extra is title and text joined by
        // a newline.
        DebugLogger.LogDebug("sharing details : " + title + "\n" + text, this);
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "image/*");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), title + "\n" + text);

        AndroidJavaClass fileProvider = new AndroidJavaClass("android.support.v4.content.FileProvider");

        var fileObject = new AndroidJavaObject("java.io.File", path);

        // The FileProvider authority is the bundle identifier plus ".provider", which must match a
        // provider declared for the app.
        AndroidJavaObject uri = fileProvider.CallStatic<AndroidJavaObject>("getUriForFile", currentActivity, Application.bundleIdentifier + ".provider", fileObject);

        bool fileExist = fileObject.Call<bool>("exists");

        Debug.Log("Android Native File exist? " + fileExist);

        // Without the file, the intent is still sent but carries only the text.
        if (fileExist)
        {

            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uri);

        }


        // The intent is started directly, with no chooser built here.
        currentActivity.Call("startActivity", intentObject);
    }
}
