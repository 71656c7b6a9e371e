/*
 * Defines an abstract Game Center client. Initialize(Action) runs its callback at once when
 * available, otherwise asks the platform initializer and runs it only on success.
 */
using System;

public abstract class GameCenterService
{
	protected GameCenterService()
	{
	}

	public void Initialize(Action callback)
	{
		// The availability check reads GameManager.Service.GameCenter, not this instance.
		if (GameManager.Service.GameCenter.IsGameCenterAvailable)
		{
			callback();
		}
		else
		{
			// A failed initialization drops the callback silently.
			this.Initialize(delegate(bool b)
			{
				if (b)
				{
					callback();
				}
			});
		}
	}

	public abstract void Initialize(Action<bool> callback);

	public abstract void Synchronize();

	public abstract void ReportScore(string identifier, long score);

	/// <summary>
	/// Passes a null achievement callback.
	/// </summary>
	public void ReportAchievement(string identifier, double percentComplete)
	{
		this.ReportAchievement(identifier, percentComplete, null);
	}

	public abstract void ReportAchievement(string identifier, double percentComplete, Action<AchievementStatus> callback);

	public abstract void ShowLeaderboard();

	public abstract void ShowLeaderboard(string leaderboardId);

	public abstract void ShowAchievements();

	public abstract void ResetAchievements();

	public abstract string LocalPlayerId();

	public abstract bool IsInternetAvailable { get; }

	public abstract bool IsGameCenterAvailable { get; }
}
