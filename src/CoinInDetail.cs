/*
 * Pays out a one-time coin reward when clicked and keeps the object hidden afterwards. The claimed
 * flag is saved in PlayerPrefs under "CoinInDetail" plus SaveKey, and Start hides the object
 * whenever that flag is set.
 */
using System;
using UnityEngine;


public class CoinInDetail : Button
{
	public string SaveKey;

	public string CompletedKey;

	public void OnClick(Button button)
	{
		// The reward amount comes from the object's name, so "Coin_30" gives 30. A name with
		// anything else left after "Coin_" makes Convert.ToInt32 throw before any state changes.
		int coinNum = Convert.ToInt32(base.name.Replace("Coin_", string.Empty));
		Singleton<EffectController>.Instance.ShowCoinEffect(base.transform.position, coinNum, true);
		PlayerPrefs.SetInt("CoinInDetail" + this.SaveKey, 1);
		PlayerPrefs.SetInt(this.CompletedKey, 1);
		PlayerPrefs.Save();
		Track.OnReward(coinNum, this.SaveKey);
		ItemController.Instance.Coin.Value += coinNum;
		ItemController.Instance.Save(true);
		Singleton<GUIGroup>.Instance.HUD.UpdateCoin();
		GameManager.Sound.PlaySE(Sounds.se_getcoin);
		// Start is run again after the flag is saved, so the object deactivates right away.
		this.Start();
		if (button.Tag != null)
		{
			button.Tag.SendMessage("GetCoin");
		}
	}

	public void Start()
	{
		base.gameObject.SetActive(PlayerPrefs.GetInt("CoinInDetail" + this.SaveKey, 0) == 0);
	}
}
