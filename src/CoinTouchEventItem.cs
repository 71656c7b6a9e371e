/*
 * On completion, credits coins parsed from the object's name, saves them, refreshes the HUD and
 * sets CompletedKey.
 */
using System;
using UnityEngine;

public class CoinTouchEventItem : TouchEventItem {

    public override void Complete() {
        base.Complete();
        // An object named "Coin_50" yields 50, and any non-numeric remainder makes Convert.ToInt32
        // throw.
        int amount = Convert.ToInt32(name.Replace("Coin_", string.Empty));
        EffectController.Instance.ShowCoinEffect(transform.position, amount, false);
        ItemController.Instance.Coin.Value += amount;
        ItemController.Instance.Save(true);
        Singleton<GUIGroup>.Instance.HUD.UpdateCoin();
        GameManager.Sound.PlaySE(Sounds.se_getcoin);
        PlayerPrefs.SetInt(CompletedKey, 1);
        PlayerPrefs.Save();
    }
}
