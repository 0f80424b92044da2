/*
 * Imitates the Play Games calls without contacting any service: each method writes a Debug.Log
 * line showing the signed-in flag, Authenticate calls its callback with true and sets the flag,
 * and SignOut clears it.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using System;

public class PlayGamesPlatformDummy {

    private static bool debugLogEnabled = false;
    /// <summary>
    /// Shared by all calls; true only between an Authenticate and the next SignOut.
    /// </summary>
    private static bool signned = false;

    public static void Activate() {
        Debug.Log("<color=#FF00FF>LORLENEXPlayGamesDummy</color> Activate singned " + signned);
    }

    public static void Authenticate(Action<bool> delegateMethod) {
        // The callback runs before the flag is set, so code inside it still sees signned as false.
        delegateMethod(true);
        signned = true;
        Debug.Log("<color=#FF00FF>LORLENEXPlayGamesDummy</color> Authenticate singned " + signned  + " delegateMethod " + delegateMethod);
    }
    /// <summary>
    /// Callbacks passed to this and the other report and increment methods are never invoked, so
    /// callers waiting on them get no answer.
    /// </summary>
    public static void ReportProgress(string key, double percentage, Action<bool> delegateMethod) {
        Debug.Log("<color=#FF00FF>LORLENEXPlayGamesDummy</color> ReportProgress singned " + signned);
    }

    public static void ReportScore(long score, string boardKey, Action<bool> delegateMethod) {
        Debug.Log("<color=#FF00FF>LORLENEXPlayGamesDummy</color> ReportScore singned " + signned);
    }

    public static void IncrementAchievement(string key, int valueToAdd, Action<bool> delegateMethod) {
        Debug.Log("<color=#FF00FF>LORLENEXPlayGamesDummy</color> IncrementAchievement singned " + signned);
    }

    public static void ShowLeaderboardsUI() {
        Debug.Log("<color=#FF00FF>LORLENEXPlayGamesDummy</color> ShowLeaderboardsUI singned " + signned);
    }

    public static void ShowLeaderboardUI(string key) {
        Debug.Log("<color=#FF00FF>LORLENEXPlayGamesDummy</color> ShowLeaderboardUI singned " + signned);
    }

    public static void ShowAchievementsUI() {
        Debug.Log("<color=#FF00FF>LORLENEXPlayGamesDummy</color> ShowAchievementsUI singned " + signned);
    }
    public static void SignOut() {
        signned = false;
        Debug.Log("<color=#FF00FF>LORLENEXPlayGamesDummy</color> SignOut singned " + signned);
    }
    public static bool DebugLogEnabled {
        get {
            return debugLogEnabled;
        }
        set {
            debugLogEnabled = value;
        }
    }
}
