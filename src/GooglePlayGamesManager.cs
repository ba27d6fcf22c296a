//* @file                   GooglePlayGamesManager.cs
//* @brief                  Manage Google Play Games Leaderboards and achivements              
//* @date                   20-Aug-2018
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Manage Google Play Games Leaderboards and achivements
/// </summary>
public class GooglePlayGamesManager : MonoBehaviour
{

    private const string leaderboardID = "YOUR_LEADERBOARD_ID";

    /// <summary>
    /// Each access searches the scene. It returns null when no active GooglePlayGamesManager
    /// exists.
    /// </summary>
    public static GooglePlayGamesManager Instance
    {
        get
        {
            return FindObjectOfType<GooglePlayGamesManager>();
        }
    }

    /// <summary>
    /// Sign-in is attempted automatically as soon as this component starts.
    /// </summary>
    void Start()
    {
        LoginGPG();
    }

    #region Public Methods
    /// <summary>
    /// Call this function to Login in Google Play Games
    /// </summary>
    public void LoginGPG()
    {
        // Activate makes Play Games the Social.Active platform. The Social calls and the
        // PlayGamesPlatform casts in this class depend on it having run first.
        PlayGamesPlatform.Activate();

        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                DebugLogger.LogRetail("Google Play Games Login Success", string.Empty, null);
            }
            else
            {
                DebugLogger.LogRetail("Google Play Games Login Failed", this);
            }
        });
    }

    /// <summary>
    /// Compleate achievement sample
    /// </summary>
    /// <param name="achievementID">
    /// Achivement ID
    /// </param>
    public void UnlockAchievment(string achievementID)
    {
        // A progress of 100 reports the achievement as fully complete. The callback only logs; a
        // failed report is not retried.
        Social.ReportProgress(achievementID, 100, (bool success) =>
        {
            if (success)
            {
                DebugLogger.LogDebug("Achievement Unlocked");
            }
            else
            {
                DebugLogger.LogDebug("Achievement Unlocked FAILED");
            }
        });
    }

    /// <summary>
    /// Incremental  achievement
    /// </summary>
    /// <param name="achievementID">
    /// Achivement ID
    /// </param>
    public void IncrementalAchievementUnlock(string achievementID)
    {
        //Incremental
        ((PlayGamesPlatform)Social.Active).IncrementAchievement(achievementID, 5, (bool success) =>
        {
            if (success)
            {
                DebugLogger.LogDebug("Incremental Achievement Unlocked");
            }
            else
            {
                DebugLogger.LogDebug("Incremental Achievement Unlocked FAILED");
            }
        });
    }

    /// <summary>
    /// Call this method to post score to leaderboard.
    /// </summary>
    /// <param name="score"> score of user</param>
    public void PostScoreToLeaderboard(int score)
    {
        // Every score goes to the single leaderboardID constant. A failure is only logged.
        Social.ReportScore(score, leaderboardID, (bool success) =>
        {
            if (success)
            {
                DebugLogger.LogDebug("Posted Score to leaderboard");
            }
            else
            {
                DebugLogger.LogDebug("Posting score to leaderdoard FAILED");
            }
        });
    }

    /// <summary>
    /// Show All leaderboard
    /// </summary>
    public void ShowLeaderboard()
    {
        // This shows the list of all leaderboards, unlike ShowParticularLeaderboard.
        Social.ShowLeaderboardUI();
    }

    /// <summary>
    /// Show Particular leaderboard
    /// </summary>
    public void ShowParticularLeaderboard()
    {
        ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(leaderboardID);
    }

    /// <summary>
    /// Show achievement
    /// </summary>
    public void ShowAchievements()
    {
        Social.ShowAchievementsUI();
    }

    /// <summary>
    /// Signout for google play games;
    /// </summary>
    public void SignOut()
    {
        ((PlayGamesPlatform)Social.Active).SignOut();
    }
    #endregion
}
