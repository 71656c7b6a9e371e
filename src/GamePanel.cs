/*
 * Hosts one EscapeSmallGame instance inside Detail, in the same way the detail panel hosts its
 * content. Show instantiates the game, toggles the coin unlock button, writes the game's
 * LocalizeKey text straight into Message, then loads, starts and creates the game. On hiding, the
 * game is saved before Detail is cleared, and OnClosed follows once the panel has hidden. The
 * message fade and coin unlock work the same way as in the detail panel, but Unlock here does
 * nothing until Show has set it.
 */
using UnityEngine;

public class GamePanel : UpdateMeshColorPanel
{
    public Transform Detail;

    /// <summary>
    /// Public so it can be reached from outside; it is replaced on every Show(EscapeSmallGame).
    /// </summary>
    public EscapeSmallGame it;

    public tk2dTextMesh Message;

    public GameObject UnlockButton;

    public tk2dTextMesh UnlockMessage;

    protected override void Update()
    {
        base.Update();
    }

    #region show


    /// <summary>
    /// The game always gets scale one here, unlike the detail panel, which only resets position.
    /// </summary>
    public void Show(EscapeSmallGame info)
    {
        Detail.Clear();

        it = GameManager.Instantiate<EscapeSmallGame>(info);


        if (it.CoinToUnlock > 0)
        {
            UnlockButton.SetActive(true);
            UnlockMessage.text = Localize.Format(Strings.coin_unlock_puzzle, it.CoinToUnlock);
        }
        else
        {
            UnlockButton.SetActive(false);
        }


        it.Parent = this;
        // Unlike Show(string), this sets the text at once without a fade. A later Show(string)
        // with the same key therefore does nothing, because the text already matches.
        if (!string.IsNullOrEmpty(it.LocalizeKey)) {
            Message.text = Localize.Format(it.LocalizeKey);
        } else {
            Message.text = string.Empty;
        }

        it.transform.parent = Detail;
        it.transform.localPosition = Vector3.zero;
        it.gameObject.SetActive(true);

        it.transform.localScale = Vector3.one;
        it.gameObject.SetLayer(this.gameObject.layer);

        // LoadGame runs before GameStart, so the game can start from saved state, and OnCreate
        // runs last on the started game.
        it.LoadGame();
        it.GameStart();
        it.OnCreate();

        base.Show();

        // Passed a fully transparent white after base.Show, so the colour update comes after the
        // panel's own show step.
        OnShowForeColorUpdate(new Color(1f, 1f, 1f, 0f));
    }
    #endregion


    public void SetUnlockButton(bool active)
    {
        this.UnlockButton.SetActive(active);
    }
    /// <summary>
    /// SaveGame runs while the instance is still under Detail, before Detail.Clear, and in the
    /// hiding phase rather than after the panel has hidden.
    /// </summary>
    protected override void OnPanelHideing()
    {
        base.OnPanelHideing();

        it.SaveGame();

        Detail.Clear();

        
    }

    /// <summary>
    /// OnClosed is called on the field it even though Detail was already cleared during hiding.
    /// </summary>
    protected override void OnPanelHided()
    {
        base.OnPanelHided();
        it.OnClosed();
        
        Singleton<GUIGroup>.Instance.ShowTerrifyingPanel();
    }
    public void Unlock()
    {
        // With no game shown yet, pressing unlock does nothing, not even the buy-coin dialog.
        if (it != null) {

            // Same threshold and flow as the detail panel: at least the cost opens a Yes/No
            // confirmation, and coins are only taken on Yes.
            if (ItemController.Instance.Coin.Value >= it.CoinToUnlock)
            {
                MessageDialog md = MessageDialog.Show(Localize.Format(Strings.do_you_unlock_puzzle, it.CoinToUnlock), DialogButtons.YesNo);
                md.Callback = (b) =>
                {
                    if (b == DialogButtons.Yes)
                    {
                        GameManager.Sound.PlaySE(Sounds.se_getmoney);
                        ItemController.Instance.Coin.Value -= it.CoinToUnlock;
                        ItemController.Instance.Save(true);
                        Singleton<GUIGroup>.Instance.HUD.UpdateCoin();
                        it.Unlock();


                    }
                };

            } else {

                MessageDialog md = MessageDialog.Show(Localize.Format(Strings.msg_buy_coin), DialogButtons.YesNo);
                md.Callback = (b) =>
                {
                    if (b == DialogButtons.Yes)
                    {
                        Singleton<GUIGroup>.Instance.Shop2.Show();

                    }

                };
            }

        }
    }

    /// <summary>
    /// The button's name is the localization key, as in the detail panel.
    /// </summary>
    public void ShowMessage(Button button)
    {
        Show(button.name);
    }
    public void Stop()
    {
        iTween.Stop(this.gameObject);
        this.Message.gameObject.SetActive(false);
        Message.color = new Color(1f, 1f, 1f, 0f);
        this.Message.text = string.Empty;
    }
    /// <summary>
    /// Fades the message in to alpha 0.8 over 0.5 seconds, holds it 5 seconds, then fades it out,
    /// using the callbacks below by their string names.
    /// </summary>
    public void Show(string textkey)
    {
        if (string.IsNullOrEmpty(textkey) == false)
        {
            var str = Localize.Format(textkey);
            if (this.Message.text != str)
            {
                this.Stop();

                this.Message.gameObject.SetActive(true);
                this.Message.text = str;
                iTween.ValueTo(this.gameObject,
                                       iTween.Hash("from", new Color(1f, 1f, 1f, 0f),
                                                   "to", new Color(1f, 1f, 1f, 0.8f),
                                                   "time", 0.5,
                                                   "easetype", iTween.EaseType.linear,
                                                   "onupdate", "OnColorUpdate",
                                                   "oncomplete", "OnShowCompleted"));
            }
        }
    }

    void OnColorUpdate(Color color)
    {
        this.Message.color = color;

    }

    void OnShowCompleted()
    {
        iTween.ValueTo(this.gameObject,
                       iTween.Hash("delay", 5,
                                    "from", new Color(1f, 1f, 1f, 0.8f),
                                   "to", new Color(1f, 1f, 1f, 0f),
                                   "time", 0.5,
                                   "easetype", iTween.EaseType.linear,
                                   "onupdate", "OnColorUpdate",
                                   "oncomplete", "OnHideCompleted"));
    }

    void OnHideCompleted()
    {
        this.Message.text = string.Empty;
        this.Message.gameObject.SetActive(false);
    }
}
