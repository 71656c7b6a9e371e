/*
 * Android implementation in which every operation is empty. LocalPlayerId returns a fixed message,
 * the internet is reported available, and Game Center is reported unavailable.
 */
using System;

public class GameCenterServiceForAndroid : GameCenterService
{
	/// <summary>
	/// Because the callback is never invoked here, the base Initialize(Action) never runs its
	/// callback on Android.
	/// </summary>
	public override void Initialize(Action<bool> callback)
	{
	}

	public override void Synchronize()
	{
	}

	public override void ReportScore(string identifier, long score)
	{
	}

	public override void ReportAchievement(string identifier, double percentComplete, Action<AchievementStatus> callback)
	{
	}

	public override void ShowLeaderboard()
	{
	}

	public override void ShowLeaderboard(string leaderboardId)
	{
	}

	public override void ShowAchievements()
	{
	}

	public override void ResetAchievements()
	{
	}

	public override string LocalPlayerId()
	{
		return "Android is not support GameCenter";
	}

	public override bool IsInternetAvailable
	{
		get
		{
			return true;
		}
	}

	public override bool IsGameCenterAvailable
	{
		get
		{
			return false;
		}
	}
}
