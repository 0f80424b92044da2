/*
 * Routes each Play Games call either to PlayGamesPlatformDummy or to the real platform, depending
 * on the private static dummy flag, which is false here and has no setter. The real path mixes
 * Unity's Social API with casts of Social.Active to PlayGamesPlatform, and those casts only
 * succeed after Activate has made PlayGamesPlatform the active social platform.
 */
using UnityEngine;
using System;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

public class PlayGamesPlatformBridge {
    /// <summary>
    /// Setting this to true sends every call to the dummy, which logs instead of contacting the
    /// service; only its Authenticate calls back, with success.
    /// </summary>
    private static bool dummy = false;

    public static void Activate() {
        if (dummy) {
            PlayGamesPlatformDummy.Activate();
        } else {
            PlayGamesPlatform.Activate();
        }
    }

    public static void Authenticate(Action<bool> delegateMethod) {
        if (dummy) {
            PlayGamesPlatformDummy.Authenticate(delegateMethod);
        } else {
            Social.localUser.Authenticate(delegateMethod);
        }
    }

    public static void ReportProgress(string key, double percentage, Action<bool> delegateMethod) {
        if (dummy) {
            PlayGamesPlatformDummy.ReportProgress(key, percentage, delegateMethod);
        } else {
            ((PlayGamesPlatform)Social.Active).ReportProgress(key, percentage, delegateMethod);
        }
    }

    public static void ReportScore(long score, string boardKey, Action<bool> delegateMethod) {
        if (dummy) {
            PlayGamesPlatformDummy.ReportScore(score, boardKey, delegateMethod);
        } else {
            Social.ReportScore(score, boardKey, delegateMethod);
        }
    }

    public static void IncrementAchievement(string key, int valueToAdd, Action<bool> delegateMethod) {
        if (dummy) {
            PlayGamesPlatformDummy.IncrementAchievement(key, valueToAdd, delegateMethod);
        } else {
            ((PlayGamesPlatform)Social.Active).IncrementAchievement(key, valueToAdd, delegateMethod);
        }
    }

    public static void ShowAchievementsUI() {
        if (dummy) {
            PlayGamesPlatformDummy.ShowAchievementsUI();
        } else {
            Social.ShowAchievementsUI();
        }
    }

    /// <summary>
    /// Shows the list of all leaderboards; ShowLeaderboardUI below opens a single board by key.
    /// </summary>
    public static void ShowLeaderboardsUI() {
        if (dummy) {
            PlayGamesPlatformDummy.ShowLeaderboardsUI();
        } else {
            Social.ShowLeaderboardUI();
        }
    }

    public static void ShowLeaderboardUI(string key) {
        if (dummy) {
            PlayGamesPlatformDummy.ShowLeaderboardUI(key);
        } else {
            ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(key);
        }
    }

    public static void SignOut() {
        if (dummy) {
            PlayGamesPlatformDummy.SignOut();
        } else {
            ((PlayGamesPlatform)Social.Active).SignOut();
        }
    }
    /// <summary>
    /// Reads and writes the logging switch of whichever implementation is selected, so the dummy
    /// keeps its value separate from the real one.
    /// </summary>
    public static bool DebugLogEnabled {
        get {
            if (dummy) {
                return PlayGamesPlatformDummy.DebugLogEnabled;
            } else {
                return PlayGamesPlatform.DebugLogEnabled;
            }
        }
        set {
            if (dummy) {
                PlayGamesPlatformDummy.DebugLogEnabled = value;
            } else {
                PlayGamesPlatform.DebugLogEnabled = value;
            }
        }
    }


}
