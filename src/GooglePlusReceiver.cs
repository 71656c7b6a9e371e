/*
 * Routes Google Play Games native results to static callbacks, with one slot each for login, score
 * submission, achievement unlock and achievement loading. The Regist methods replace a slot's
 * callback, and any instance of this component dispatches to the same callbacks. Handlers turn
 * success and failure messages into true or false, ignore empty slots, and leave the callback in
 * place for later messages.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class GooglePlusReceiver : MonoBehaviour
{
	private static Action<List<Achievement>> LoadAchievementsCallback;

	private static Action<bool> LoginCalback;

	private static Action<bool> mUnLockAchievementCalback;

	private static Action<bool> SubmitScoreCalback;

	public static void RegistLoadAchievementsCallback(Action<List<Achievement>> callback)
	{
		GooglePlusReceiver.LoadAchievementsCallback = callback;
	}

	public static void RegistLoginCalback(Action<bool> callback)
	{
		GooglePlusReceiver.LoginCalback = callback;
	}

	public static void RegistUnLockAchievementCalback(Action<bool> callback)
	{
		GooglePlusReceiver.mUnLockAchievementCalback = callback;
	}

	public static void RegistSubmitScoreCalback(Action<bool> callback)
	{
		GooglePlusReceiver.SubmitScoreCalback = callback;
	}

	public void OnSignInFailed()
	{
		if (GooglePlusReceiver.LoginCalback != null)
		{
			GooglePlusReceiver.LoginCalback(false);
		}
	}

	public void OnSignInSucceeded()
	{
		if (GooglePlusReceiver.LoginCalback != null)
		{
			GooglePlusReceiver.LoginCalback(true);
		}
	}

	public void OnScoreSumittedCompleted()
	{
		if (GooglePlusReceiver.SubmitScoreCalback != null)
		{
			GooglePlusReceiver.SubmitScoreCalback(true);
		}
	}

	/// <summary>
	/// The error payload is ignored; only false is passed on.
	/// </summary>
	public void OnScoreSumittedFailed(string param)
	{
		if (GooglePlusReceiver.SubmitScoreCalback != null)
		{
			GooglePlusReceiver.SubmitScoreCalback(false);
		}
	}

	public void OnAchievementsLoaded(string param)
	{
		if (GooglePlusReceiver.LoadAchievementsCallback != null)
		{
			// Parses the payload as a JSON list of Achievement with LitJson, and malformed JSON
			// throws here.
			GooglePlusReceiver.LoadAchievementsCallback(JsonMapper.ToObject<List<Achievement>>(param));
		}
	}

	/// <summary>
	/// Uses the same slot as the failure handler below and reports true.
	/// </summary>
	private void OnUnlockAchievementCompleted(string param)
	{
		if (GooglePlusReceiver.mUnLockAchievementCalback != null)
		{
			GooglePlusReceiver.mUnLockAchievementCalback(true);
		}
	}

	private void OnUnlockAchievementFailed(string param)
	{
		if (GooglePlusReceiver.mUnLockAchievementCalback != null)
		{
			GooglePlusReceiver.mUnLockAchievementCalback(false);
		}
	}
}
