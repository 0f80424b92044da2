/*
 * Checks the account layer from outside. Start-up runs by adding GameInit and stepping one frame,
 * and MMAGPSManager is also called directly. Each test then reads what the inherited Games
 * platform recorded, the text that Output captured while a delegate ran, and the WAS_SIGNED
 * preference. That preference links the steps: saved as 1 before start-up, it asks for a silent
 * sign-in, and a refused sign-in or a sign-out is expected to set it back to 0. Signed out, every
 * call is expected to print nothing and run no callback.
 */
using System;
using System.Collections.Generic;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class AccountTests : SceneTest {

	/// <summary>
	/// One frame sends Start to each enabled behaviour that has not started yet, so GameInit's
	/// start-up work has run before the caller asserts.
	/// </summary>
	private static void StartGame() {
		new GameObject("GameInit").AddComponent<GameInit>();
		EngineHost.Step();
	}

	[Fact]
	public void StartUpActivatesPlayGamesAndSignsInSilentlyWhenSignedBefore() {
		// Cleared first, so the Same check below can only pass if start-up itself installed Games
		// as the active platform.
		Social.Active = null;
		// Set to true beforehand, so the False check shows that start-up switched this logging
		// off.
		PlayGamesPlatform.DebugLogEnabled = true;
		// The saved flag is what makes start-up attempt a sign-in without asking.
		PlayerPrefs.SetInt(MMAGPSManager.WAS_SIGNED, 1);
		StartGame();
		Assert.Equal(60, Application.targetFrameRate);
		Assert.Same(Games, Social.Active);
		Assert.False(PlayGamesPlatform.DebugLogEnabled);
		Assert.True(MMAGPSManager.Instance.Signed);
	}

	[Fact]
	public void StartUpAsksNothingWithoutThePreferenceAndAFailedSignInClearsIt() {
		// Without WAS_SIGNED saved, start-up must print nothing that mentions sign-in.
		string asked = Output(StartGame);
		Assert.DoesNotContain("sign-in", asked);
		Assert.False(MMAGPSManager.Instance.Signed);

		PlayerPrefs.SetInt(MMAGPSManager.WAS_SIGNED, 1);
		// With User.refuse set, the sign-in is expected to fail and clear WAS_SIGNED. GetInt with
		// a default of 1 proves the clear: it returns 0 only if the stored value is 0.
		User.refuse = true;
		StartGame();
		Assert.False(MMAGPSManager.Instance.Signed);
		Assert.Equal(0, PlayerPrefs.GetInt(MMAGPSManager.WAS_SIGNED, 1));
	}

	[Fact]
	public void SignedInAchievementsAndScoresReachPlayGamesAndItsScreensOpen() {
		MMAGPSManager games = MMAGPSManager.Instance;
		// Nullable, so a callback that never runs leaves null and fails the True or False checks.
		bool? answer = null;
		games.SignInIfPreferences(true, delegate (bool signed) { answer = signed; });
		Assert.True(answer);
		Assert.Equal(1, PlayerPrefs.GetInt(MMAGPSManager.WAS_SIGNED, 0));

		// Read first, because earlier increments may already be counted; GetValueOrDefault gives 0
		// for a key never seen, and the check adds 3 to this base.
		int steps = Games.steps.GetValueOrDefault("steps");
		// The callback stores the negation, so a successful unlock turns answer from true to
		// false; a callback that never ran would leave the true from sign-in.
		games.UnlocktAchievement("unlocked", delegate (bool ok) { answer = !ok; });
		Assert.False(answer);
		games.ReportProgressAchievement("half", 50d, null);
		games.IncrementAchievement("steps", 3, null);
		games.PostScore(42, "board", null);
		// An unlock is expected to reach the platform as 100 percent progress.
		Assert.Equal(100d, Games.progress["unlocked"]);
		Assert.Equal(50d, Games.progress["half"]);
		Assert.Equal(steps + 3, Games.steps["steps"]);
		Assert.Equal(42, Games.scores["board"]);

		string screens = Output(delegate {
			games.ShowAchievements();
			games.ShowLeaderBoards();
			games.ShowLeaderBoard("board");
		});
		Assert.Contains("achievement half 50%", screens);
		Assert.Contains("leaderboard board best 42", screens);

		// Checked with a default of 1, so only an explicit 0 passes, not a missing key.
		games.SignOutPreferences();
		Assert.False(games.Signed);
		Assert.Equal(0, PlayerPrefs.GetInt(MMAGPSManager.WAS_SIGNED, 1));
	}

	[Fact]
	public void SignedOutNothingIsPostedOrShownAndNoCallbackRuns() {
		MMAGPSManager games = MMAGPSManager.Instance;
		bool called = false;
		// One shared callback, so any of the seven calls running it fails the check.
		Action<bool> callback = delegate { called = true; };
		string output = Output(delegate {
			games.UnlocktAchievement("signed out", callback);
			games.ReportProgressAchievement("signed out", 10d, callback);
			games.IncrementAchievement("signed out", 1, callback);
			games.PostScore(1, "signed out", callback);
			games.ShowAchievements();
			games.ShowLeaderBoards();
			games.ShowLeaderBoard("signed out");
		});
		Assert.False(called);
		// Compared with the empty string, so any output at all while signed out fails.
		Assert.Equal("", output);
	}

	[Fact]
	public void SignInBeforeInitializationLogsAnError() {
		bool called = false;
		Assert.Contains("SignIn without Initialization", Output(delegate {
			// A new manager rather than Instance is expected to be uninitialized, to log the error
			// and to drop the callback.
			new MMAGPSManager().SignIn(delegate { called = true; });
		}));
		Assert.False(called);
	}

	[Fact]
	public void TheOfflineDummySignsInAndLogsEachCallWithItsOwnLabel() {
		bool? answer = null;
		string log = Output(delegate {
			// Each call is expected to log its label and the signed-in state after it: True after
			// Authenticate and ReportScore, False after SignOut.
			PlayGamesPlatformDummy.Authenticate(delegate (bool ok) { answer = ok; });
			PlayGamesPlatformDummy.ReportScore(1, "board", null);
			PlayGamesPlatformDummy.SignOut();
		});
		Assert.True(answer);
		Assert.Contains("Authenticate singned True", log);
		Assert.Contains("ReportScore singned True", log);
		Assert.Contains("SignOut singned False", log);
	}
}
