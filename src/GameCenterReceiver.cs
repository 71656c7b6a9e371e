/*
 * Relays Game Center native results to callbacks stored in this singleton. There is one slot for
 * initialization and one for achievement updates, and each registration replaces the previous
 * callback. A missing callback makes the result a no-op. Callbacks are not cleared after they
 * fire.
 */
using System;
using LitJson;

public class GameCenterReceiver : Singleton<GameCenterReceiver>
{
	public const float TimeOut = 5f;

	private Action<bool> boolDelegate;

	public GameCenterReceiver()
	{
	}

	public void RegestBoolDelegate(Action<bool> callback)
	{
		this.boolDelegate = callback;
	}

	private Action<AchievementStatus> mUnLockAchievementCalback;

	public void RegistUnLockAchievementCalback(Action<AchievementStatus> callback)
	{
		this.mUnLockAchievementCalback = callback;
	}

	private void OnInitializeComplete()
	{
		if (this.boolDelegate != null)
		{
			this.boolDelegate(true);
		}
	}

	private void OnInitializeError(string param)
	{
		if (this.boolDelegate != null)
		{
			this.boolDelegate(false);
		}
	}

	/// <summary>
	/// The payload is parsed as JSON into AchievementStatus, and malformed JSON throws inside
	/// LitJson.
	/// </summary>
	private void OnAchievementUpdated(string param)
	{
		if (this.mUnLockAchievementCalback != null)
		{
			this.mUnLockAchievementCalback(JsonMapper.ToObject<AchievementStatus>(param));
		}
	}
}
