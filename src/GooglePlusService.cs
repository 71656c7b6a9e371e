/*
 * Defines an abstract Google Play Games client. SignIn(Action) runs its callback immediately when
 * already signed in; otherwise it starts the platform sign-in and runs the callback only on
 * success. UnlockAchievement(string) builds on this so the unlock is sent only after sign-in, with
 * no result callback.
 */
using System;
using System.Collections.Generic;


[Serializable]
public abstract class GooglePlusService
{
	protected GooglePlusService()
	{
	}

	public void UnlockAchievement(string achieve_id)
	{
		this.SignIn(delegate()
		{
			this.UnlockAchievement(achieve_id, null);
		});
	}

	public abstract void UnlockAchievement(string achieve_id, Action<bool> callback);

	/// <summary>
	/// A failed sign-in drops the callback without notice.
	/// </summary>
	public void SignIn(Action callback)
	{
		if (this.IsSignedIn())
		{
			callback();
		}
		else
		{
			this.SignIn(delegate(bool s)
			{
				if (s)
				{
					callback();
				}
			});
		}
	}

	public abstract void Initization();

	public abstract void ShowAchievements();

	public abstract void SignOut();

	public abstract bool IsSignedIn();

	public abstract void SignIn(Action<bool> callback);

	public abstract void LoadAchievements(Action<List<Achievement>> callback);

	public abstract void ShowLeaderboard();

	public abstract void ShowLeaderboard(string leaderboardId);

	public abstract void SubmitScore(long score);

	public abstract void SubmitScore(string leaderboardId, long score);
}
