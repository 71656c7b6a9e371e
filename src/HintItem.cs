/*
 * Shows a hint's localized title and price. A click opens the hint, offers to buy it with coins,
 * or offers the coin shop. Buying takes and saves the coins, marks the hint bought in PlayerPrefs,
 * and opens it at once.
 */
using UnityEngine;

// A row of the hint list: a hint is bought once with coins, then opens for free.
public class HintItem : MonoBehaviour
{
    public UILabel Title;

    public UILabel Price;

    public HintData Data;

    public bool IsBought
    {
        get
        {
            // A price of zero or less counts as bought with no saved flag. Otherwise, key "h1"
            // counts as bought once "Hinth1" is 1.
            return Data.Price <= 0 || PlayerPrefs.GetInt("Hint" + Data.Key, 0) == 1;
        }
    }

    public void Initialize(HintData data)
    {
        Data = data;
        Title.text = Localize.Format(data.Key + "_title");
        UpdatePrice();
    }

    void UpdatePrice()
    {
        // A bought hint shows no price. Others show, for example, "x3" for a price of 3.
        Price.text = IsBought ? string.Empty : "x" + Data.Price;
    }

    // NGUI click on the row.
    public void OnClick()
    {
        if (IsBought)
        {
            Singleton<GUIGroup>.Instance.Hint.Detail.Show(Data);
        }
        else if (ItemController.Instance.Coin.Value >= Data.Price)
        {
            MessageDialog md = MessageDialog.Show(Localize.Format(Strings.do_you_unlock_puzzle, Data.Price), DialogButtons.YesNo);
            md.Callback = (b) =>
            {
                if (b == DialogButtons.Yes)
                {
                    GameManager.Sound.PlaySE(Sounds.se_getmoney);
                    // The coins are deducted and saved before the hint flag is written. The HUD
                    // then redraws the balance, and the price label is cleared.
                    ItemController.Instance.Coin.Value -= Data.Price;
                    ItemController.Instance.Save(true);
                    Singleton<GUIGroup>.Instance.HUD.UpdateCoin();
                    Track.OnPurchase(Data.Key, 1, Data.Price);
                    PlayerPrefs.SetInt("Hint" + Data.Key, 1);
                    PlayerPrefs.Save();
                    UpdatePrice();
                    Singleton<GUIGroup>.Instance.Hint.Detail.Show(Data);
                }
            };
        }
        else
        {
            MessageDialog md = MessageDialog.Show(Localize.Format(Strings.msg_buy_coin), DialogButtons.YesNo);
            md.Callback = (b) =>
            {
                if (b == DialogButtons.Yes)
                {
                    Singleton<GUIGroup>.Instance.Hint.ShowShop();
                }
            };
        }
    }
}
