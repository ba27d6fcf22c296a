// Stand-in for Google Play Games (PlayGamesPlatform). There is no Play Games service here: sign-in
// succeeds, reported scores (the best one a leaderboard) and achievement progress are kept per id while
// signed in and fail after SignOut, and the Show...UI calls print what is kept.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames;

public class PlayGamesPlatform : ISocialPlatform, ILocalUser
{
    private readonly Dictionary<string, long> scores = new Dictionary<string, long>();
    private readonly Dictionary<string, double> achievements = new Dictionary<string, double>();

    public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();
    public ILocalUser localUser => this;

    public bool authenticated { get; private set; }

    public static PlayGamesPlatform Activate()
    {
        Social.Active = Instance;
        return Instance;
    }

    /// <summary>
    /// Sign-in always succeeds at once here, with no sign-in flow, unlike Play Games.
    /// </summary>
    public void Authenticate(Action<bool> callback)
    {
        authenticated = true;
        callback(true);
    }

    public void SignOut() => authenticated = false;

    public void ReportScore(long score, string board, Action<bool> callback)
    {
        if (authenticated)
        {
            // Only the best score per board is kept in memory; nothing is sent to a service.
            scores[board] = Math.Max(score, scores.GetValueOrDefault(board));
        }
        callback(authenticated);
    }

    public void ReportProgress(string achievementID, double progress, Action<bool> callback)
    {
        if (authenticated)
        {
            achievements[achievementID] = Math.Max(progress, achievements.GetValueOrDefault(achievementID));
        }
        callback(authenticated);
    }

    public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
    {
        if (authenticated)
        {
            achievements[achievementID] = achievements.GetValueOrDefault(achievementID) + steps;
        }
        callback(authenticated);
    }

    public void ShowAchievementsUI() => Show("Achievements", achievements.Select(a => a.Key + ": " + a.Value));
    public void ShowLeaderboardUI() => Show("Leaderboards", scores.Select(s => s.Key + ": " + s.Value));
    public void ShowLeaderboardUI(string leaderboardId) => Show("Leaderboard " + leaderboardId, scores.Where(s => s.Key == leaderboardId).Select(s => s.Value.ToString()));

    private void Show(string title, IEnumerable<string> lines)
    {
        Console.WriteLine(authenticated ? title + ": " + string.Join(", ", lines) : title + ": not signed in");
    }
}
