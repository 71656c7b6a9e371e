/*
 * Credits a completed in-app purchase and reports it. Each coinN item adds N coins to the shared
 * ItemController counter. The unlock item stores a PlayerPrefs flag, tells any active unlock event
 * item it is done and hides the detail panel. The charge is then reported to Track, a sound plays,
 * the items are saved and the coin displays on the HUD and both shops are refreshed.
 */
using UnityEngine;

public class PurchaseManager : Singleton<PurchaseManager>
{

    public int item0;

    /// <summary>
    /// 当アプリではitemNからのcallback意外は使わない。
    /// 本アプリではあくまで決済時のコールバックなので失敗時はこない
    /// </summary>
    public void OnPurchaseCompleted(PurchaseItems item)
    {
        switch (item)
        {
		case PurchaseItems.coin1:
			ItemController.Instance.Coin.Value++;
            break;
        case PurchaseItems.coin2:
            ItemController.Instance.Coin.Value+=2;
            break;
			case PurchaseItems.coin5:
            ItemController.Instance.Coin.Value+=5;
            break;
        case PurchaseItems.coin11:
            ItemController.Instance.Coin.Value+=11;
            break;
        case PurchaseItems.coin18:
            ItemController.Instance.Coin.Value+=18;
            break;
        case PurchaseItems.coin28:
            ItemController.Instance.Coin.Value+=28;
            break;
        case PurchaseItems.coin40:
            ItemController.Instance.Coin.Value+=40;
            break;
        case PurchaseItems.unlock:
            // Written to PlayerPrefs at once rather than waiting for the item save below.
            PlayerPrefs.SetInt("IsGameAllUnlock",1);
            PlayerPrefs.Save();
			// The instance is null when no such event item is active, and then the completion call
			// is skipped.
			if(UnlockGameS2GotoNextEventItem.Instance!=null)
			{
				UnlockGameS2GotoNextEventItem.Instance.Complete();
            }
            Singleton<GUIGroup>.Instance.Detail.Hide();
            break;
        default:
            break;
        }

        // Any failure while converting the item name is swallowed, so the success report, sound,
        // save and display refresh below still run.
        try {
            string p = item.ToString();
            if(p!="unlock"){
                // Turns the item name back into its coin count: "coin11" becomes "11", then 11,
                // which selects the report with 4 and 11.
                string pt = p.Replace("coin",string.Empty);
                int coin = System.Convert.ToInt32(pt);
                // coin1 matches no case here, so no charge request is sent for it, only the
                // success report.
                switch(coin){
                    case 2:
                    Track.OnChargeRequest(p, p, 1, "CNY", 2, "MM");
                        break;
                    case 5:
                    Track.OnChargeRequest(p, p, 2, "CNY", 5, "MM");
                        break;
                    case 11:
                    Track.OnChargeRequest(p, p, 4, "CNY", 11, "MM");
                        break;
                    case 18:
                    Track.OnChargeRequest(p, p, 6, "CNY", 18, "MM");
                        break;
                    case 28:
                    Track.OnChargeRequest(p, p, 8, "CNY", 28, "MM");
                        break;
                    case 40:
                    Track.OnChargeRequest(p, p, 10, "CNY", 40, "MM");
                        break;
                }
            }else{
                Track.OnChargeRequest(p, p, 6, "CNY", 0, "AppStore");
            }
        }
        catch
        {
        }
        Track.OnChargeSuccess(item.ToString ());

        GameManager.Sound.PlaySE (Sounds.se_getmoney);

        // Saved after the coins change, so the displays below show the count that was stored.
        ItemController.Instance.Save(true);
        Singleton<GUIGroup>.Instance.HUD.UpdateCoin();
        Singleton<GUIGroup>.Instance.Shop.UpdateCoin();
        Singleton<GUIGroup>.Instance.Shop2.UpdateCoin();
    }

    public void OnReviewCompleted()
    {
        Singleton<AchivementController>.Instance.Unlock("ACHIEVEMENT_ID_PLACEHOLDER");
    }
}
