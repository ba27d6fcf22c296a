//* @file                   RateMyApp.cs
//* @brief                  This class can be used to rate app from app.               
//* @date                   20-Aug-2018

using UnityEngine;

/// <summary>
/// This class can be used to rate app from app.
/// </summary>
public class RateMyApp : MonoBehaviour
{
    /// <summary>
    /// Call this method to open rate and review url.
    /// </summary>
    public static void CallRateMyApp()
    {
        // The market: URL below targets the Play Store app on Android rather than a web page.
        string url = string.Empty;

        //Opens a specific URL in a browser.
        url = "market://details?id=com.telbetor.play2048";

        // With the fixed URL set above, this check always passes.
        if (!string.IsNullOrEmpty(url))
        {
            // Logs a message to the Unity Console.
            DebugLogger.LogDebug("ReviewReminder-Launch Rate And Review : " +
                url, "RateMyApp");
            //If url is not empty then open url in browser.
            Application.OpenURL(url);
        }
    }
}
