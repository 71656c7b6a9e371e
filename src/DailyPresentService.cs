/*
 * Asks the server for the daily present and adds each entry's coin amount to the player's coins.
 * It then saves and refreshes the HUD counter.
 */
using System;
using Communications;
using LitJson;
using UnityEngine;

[Serializable]
public class DailyPresentService
{
    // The server answers today's present as [{"coin":N}], or "*" once it was given.
    public void GetDailyPresent()
    {
        PrivateServer.Post(new ServicePostData(Services.DailyPresent), (string text) =>
        {
            if (text == null)
            {
                return;
            }
            JsonData presents = JsonMapper.ToObject(text);
            // Every entry counts, so [{"coin":5},{"coin":3}] adds 8 coins.
            for (int i = 0; i < presents.Count; i++)
            {
                ItemController.Instance.Coin.Value += Convert.ToInt32(presents[i]["coin"].ToString());
            }
            ItemController.Instance.Save(true);
            Singleton<GUIGroup>.Instance.HUD.UpdateCoin();
        });
    }
}
