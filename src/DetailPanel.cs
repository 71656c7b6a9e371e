/*
 * Shows an EscapeInformation instance inside the Detail transform and handles three things around
 * it. It toggles the coin unlock button, fades short localized messages in and out, and spawns a
 * touch effect on taps. Show(EscapeInformation) sets up the instance and opens the panel. Unlock
 * charges coins through a confirmation dialog. OnPanelHided closes and clears the instance. The
 * message fade chains three iTween steps on this GameObject, and Stop cancels all of them. The
 * field it is shared by Show, Unlock and OnPanelHided, so Show must run before the other two.
 */
using UnityEngine;

public class DetailPanel : UpdateMeshColorPanel
{
    public Transform Detail;
    public GameObject HideButton;
    /// <summary>
    /// Set only by Show(EscapeInformation); Unlock and OnPanelHided act on whichever instance Show
    /// created last.
    /// </summary>
    EscapeInformation it;

    public tk2dTextMesh Message;


    /// <summary>
    /// Tap detection state: the screen position where the press began, and whether the press still
    /// counts as a tap.
    /// </summary>
    Vector3 touchPosition;
    bool isTouch;


    public GameObject UnlockButton;

    public tk2dTextMesh UnlockMessage;


    protected override void Update()
    {
        base.Update();

        // A press records its start point and arms the tap, which dragging or releasing can later
        // disarm.
        if (Input.GetMouseButtonDown(0))
        {
            this.touchPosition = Input.mousePosition;
            this.isTouch = true;
        }

        if (Input.GetMouseButton(0))
        {
            // The distance check is strict, so a press at (100,100) dragged to (106,108) is
            // exactly 10 away and still counts as a tap, while 11 away cancels it.
            if (Vector3.Distance(Input.mousePosition, this.touchPosition) > 10f)
            {
                this.isTouch = false;
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            // Only an unmoved press spawns the effect. It is converted through the UI camera and
            // put on this panel's layer so that camera draws it.
            if (this.isTouch)
            {
                this.isTouch = false;

                var uiCamera = GameManager.Display.UICamera;
                var effect = Singleton<EffectController>.Instance.ShowTouchEffect(uiCamera.ScreenToWorldPoint(Input.mousePosition));
                effect.SetLayer(this.gameObject.layer);
            }
        }
    }
    #region show


    /// <summary>
    /// Works on the object returned by GameManager.Instantiate, not on info itself, so later
    /// changes such as Parent and the transform go to that object.
    /// </summary>
    public void Show(EscapeInformation info)
    {
        Detail.Clear();

        it = GameManager.Instantiate<EscapeInformation>(info);

        HideButton.SetActive(!it.HideCloseButton);

        // A cost of zero or less hides the unlock button; a positive cost shows it with the
        // formatted price.
        if (it.CoinToUnlock > 0)
        {
            UnlockButton.SetActive(true);
            UnlockMessage.text = Localize.Format(Strings.coin_unlock_puzzle, it.CoinToUnlock);
        }
        else
        {
            UnlockButton.SetActive(false);
        }

        // With a LocalizeKey the content is raised 70 units (35 × 2); without one it sits at
        // Detail's origin.
        if (!string.IsNullOrEmpty(it.LocalizeKey))
        {
            Detail.localPosition = Vector3.up * 35f * 2f;
        }
        else
        {
            Detail.localPosition = Vector3.up * 0f;
        }

        Message.text = string.Empty;

        // Parenting, positioning, activation and layer are all set before OnCreate, so OnCreate
        // runs on an object already placed under Detail.
        it.Parent = this;
        it.transform.parent = Detail;
        it.transform.localPosition = Vector3.zero;
        it.gameObject.SetActive(true);

        it.gameObject.SetLayer(this.gameObject.layer);

        it.OnCreate();


        base.Show();

    }
    

    public void SetUnlockButton(bool active)
    {
        this.UnlockButton.SetActive(active);
    }
    /// <summary>
    /// OnClosed is called before Detail is cleared, while the instance is still under it.
    /// </summary>
    protected override void OnPanelHided()
    {
        base.OnPanelHided();
        it.OnClosed();
        Detail.Clear();

        Singleton<GUIGroup>.Instance.ShowTerrifyingPanel();
    }

    /// <summary>
    /// The pressed button's GameObject name is used directly as the localization key.
    /// </summary>
    public void ShowMessage(Button button)
    {
        Show(button.name);
    }
    /// <summary>
    /// Cancels every iTween running on this GameObject, including a pending delayed fade-out, and
    /// leaves the message inactive, transparent and empty.
    /// </summary>
    public void Stop()
    {
        iTween.Stop(this.gameObject);
        this.Message.gameObject.SetActive(false);
        Message.color = new Color(1f, 1f, 1f, 0f);
        this.Message.text = string.Empty;
    }
    public void Show(string textkey)
    {
        if (string.IsNullOrEmpty(textkey) == false)
        {
            var str = Localize.Format(textkey);
            // If the same text is already on screen, nothing restarts, so repeated taps do not
            // reset the 5 second hold. Because Stop and OnHideCompleted empty the text, the same
            // key can be shown again once it has faded.
            if (this.Message.text != str)
            {
                this.Stop();

                this.Message.gameObject.SetActive(true);
                this.Message.text = str;
                // iTween finds OnColorUpdate and OnShowCompleted by their string names, so
                // renaming those methods breaks the fade without a compile error. This step goes
                // from alpha 0 to 0.8 in 0.5 seconds.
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
        // Waits 5 seconds, then fades from alpha 0.8 back to 0 over 0.5 seconds; OnHideCompleted
        // then empties and hides the label.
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
    #endregion


    /// <summary>
    /// Coins equal to the cost are enough, so a balance of 30 against a cost of 30 opens the
    /// confirmation. The deduction, save, HUD refresh and it.Unlock happen only inside the Yes
    /// callback. With too few coins, Yes on the second dialog opens Shop2 instead.
    /// </summary>
    public void Unlock()
    {

        if (ItemController.Instance.Coin.Value >= it.CoinToUnlock)
        {
            if (it != null)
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

            }
        }
        else
        {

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
