/*
 * Forwards Google Play Games calls to static methods of a Java class loaded by Initization. Result
 * callbacks are stored in GooglePlusReceiver's static slots. Initization must run first because
 * every other call uses the static handle.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class GooglePlusServiceForAndroid : GooglePlusService
{
	private static AndroidJavaClass native;

	public override void Initization()
	{
		GooglePlusServiceForAndroid.native = new AndroidJavaClass("jp.tortatra.services.social.google.GooglePlusNative");
	}

	public override void ShowAchievements()
	{
		GooglePlusServiceForAndroid.native.CallStatic("showAchievements", new object[0]);
	}

	/// <summary>
	/// The unlock callback is registered after the Java call, replacing any earlier unlock
	/// callback.
	/// </summary>
	public override void UnlockAchievement(string achieve_id, Action<bool> callback)
	{
		GooglePlusServiceForAndroid.native.CallStatic("unlockAchievement", new object[]
		{
			achieve_id
		});
		GooglePlusReceiver.RegistUnLockAchievementCalback(callback);
	}

	public override void SignOut()
	{
		GooglePlusServiceForAndroid.native.CallStatic("signOut", new object[0]);
	}

	public override bool IsSignedIn()
	{
		// Returns the Java answer synchronously, and the base SignIn(Action) relies on it.
		return GooglePlusServiceForAndroid.native.CallStatic<bool>("isSignedIn", new object[0]);
	}

	/// <summary>
	/// Registers the login callback before starting sign-in, so a reply delivered during the call
	/// already finds it.
	/// </summary>
	public override void SignIn(Action<bool> callback)
	{
		GooglePlusReceiver.RegistLoginCalback(callback);
		GooglePlusServiceForAndroid.native.CallStatic("signIn", new object[0]);
	}

	/// <summary>
	/// Makes no Java call. The callback runs only when the receiver's OnAchievementsLoaded handler
	/// fires.
	/// </summary>
	public override void LoadAchievements(Action<List<Achievement>> callback)
	{
		GooglePlusReceiver.RegistLoadAchievementsCallback(callback);
	}

	public override void ShowLeaderboard()
	{
		GooglePlusServiceForAndroid.native.CallStatic("showLeaderboard", new object[0]);
	}

	public override void ShowLeaderboard(string leaderboardId)
	{
		// Same Java method as the parameterless overload, with the leaderboard ID added as an
		// argument.
		GooglePlusServiceForAndroid.native.CallStatic("showLeaderboard", new object[]
		{
			leaderboardId
		});
	}

	/// <summary>
	/// Sends only the score; the overload below also names a leaderboard.
	/// </summary>
	public override void SubmitScore(long score)
	{
		GooglePlusServiceForAndroid.native.CallStatic("submitScore", new object[]
		{
			score
		});
	}

	public override void SubmitScore(string leaderboardId, long score)
	{
		GooglePlusServiceForAndroid.native.CallStatic("submitScore", new object[]
		{
			leaderboardId,
			score
		});
	}
}
