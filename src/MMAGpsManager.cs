/*
 * Wraps Google Play Games sign-in, leaderboards and achievements behind a lazily created
 * singleton. Initialization must run first, or the sign-in methods only log an error. Sign-in
 * stores the caller's callback, starts authentication, and the private SignedIn handler reports
 * the resulting Signed state through it. Score, achievement and UI calls do nothing unless Signed
 * is true.
 */
using System;
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

public class MMAGPSManager {

	public const string WAS_SIGNED = "wasSigned";

	private bool initialiced = false;
	private bool signedInGoogle = false;
	private static MMAGPSManager instance;

	/// <summary>
	/// Read only when authentication completes, so a newer sign-in request replaces an earlier
	/// request's callback.
	/// </summary>
	private System.Action<bool> delegateMethodSignedInTmp = null;

	public static MMAGPSManager Instance{ 
		get{ 
			if (instance == null) {
				instance = new MMAGPSManager ();
			}
			return instance; }
	}

	public void Initialization(){
        PlayGamesPlatformBridge.Activate();
		PlayGamesPlatformBridge.DebugLogEnabled = false;
		initialiced = true;
	}


	public void SignIn(System.Action<bool> delegateMethod){
		if (initialiced) {
			delegateMethodSignedInTmp = delegateMethod;
			PlayGamesPlatformBridge.Authenticate (SignedIn);
		} else {
			Debug.LogError ("SignIn without Initialization called ");
		}
	}
	private void SignedIn(bool success){
		SignedIn (success, delegateMethodSignedInTmp);
	}
	private void SignedIn(bool success, System.Action<bool> delegateMethod){
		// Signed only moves from false to true here, so a failed attempt never clears an existing
		// sign-in; only SignOut resets it.
		if (Signed==false) {
			Signed = success;
		}
		if (delegateMethod != null) {
			delegateMethod (this.Signed);
		}
	}

	public void SignInIfPreferences(bool forceSignIn, System.Action<bool> delegateMethod){
		// The flag defaults to 0, so automatic sign-in happens only after a forced sign-in has set
		// it and SignOutPreferences has not cleared it.
		int wasSigned = PlayerPrefs.GetInt (WAS_SIGNED, 0);
		if (wasSigned > 0 || forceSignIn) {
			if (initialiced) {
				// Set before authentication finishes, so even a failed forced attempt makes later
				// calls try again.
				PlayerPrefs.SetInt (WAS_SIGNED, 1);
				delegateMethodSignedInTmp = delegateMethod;
				PlayGamesPlatformBridge.Authenticate (SignedIn);
			} else {
				Debug.LogError ("SignInIfPreferences without Initialization called ");
			}
		} else {
			// Skipping sign-in still calls back, passing the current Signed value rather than
			// plain false.
			SignedIn (false, delegateMethod);
		}
	}

	public void PostScore(long score, string boardKey, System.Action<bool> delegateMethod){
		if (Signed) {
			// When not signed in, the callback is never invoked.
			PlayGamesPlatformBridge.ReportScore(score, boardKey, delegateMethod);
		}
	}

	public void UnlocktAchievement(string key, System.Action<bool> delegateMethod){
		if(Signed){
			ReportProgressAchievement(key, 100d, delegateMethod);
		}
	}
	public void ReportProgressAchievement(string key, double percentage, System.Action<bool> delegateMethod){
		if(Signed){
			PlayGamesPlatformBridge.ReportProgress(key, percentage, delegateMethod);
		}
	}
	
	public void IncrementAchievement(string key, int valueToAdd, System.Action<bool> delegateMethod){
		if(Signed){
			PlayGamesPlatformBridge.IncrementAchievement(key,valueToAdd,delegateMethod);
		}
	}

	public void ShowAchievements(){
		if(Signed){
			PlayGamesPlatformBridge.ShowAchievementsUI();
		}
	}

	public void ShowLeaderBoards(){
		if(Signed){
			PlayGamesPlatformBridge.ShowLeaderboardsUI();
		}
	}
	public void ShowLeaderBoard(string key){
		if(Signed){
			PlayGamesPlatformBridge.ShowLeaderboardUI(key);
		}
	}

	public void SignOut(){
		PlayGamesPlatformBridge.SignOut();
		Signed=false;
	}
	/// <summary>
	/// Clears the remembered flag, unlike plain SignOut, so unforced SignInIfPreferences stops
	/// signing in.
	/// </summary>
	public void SignOutPreferences(){
		PlayerPrefs.SetInt (WAS_SIGNED, 0);
		SignOut ();
	}

	public bool Initialiced {
		get {
			return initialiced;
		}
	}

	public bool Signed {
		get {
			return signedInGoogle;
		}
		set {
			signedInGoogle = value;
		}
	}

}
