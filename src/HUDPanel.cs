/*
 * Runs the in-game HUD. It refreshes the coin label, decides each frame whether the map button
 * shows based on the chapter index and held items, and shows rewarded-ad buttons and a one-off
 * popup based on the movie reward timer and the hour of day. Button handlers open GUIGroup panels
 * or start EscapeGameController mini games; most are blocked while a Tutorial instance exists.
 * Before the app pauses, it schedules a local notification for the next 12:00 or 21:00.
 */
using UnityEngine;
using System.Collections;
using System;

public class HUDPanel : Panel
{

    public tk2dBaseSprite BagIcon;
    public tk2dBaseSprite MapIcon;

    public GameObject MapController;

    public Transform CoinIcon;

    public GameObject KamcordIcon;

    public GameObject KamcordStartIcon;
    public GameObject KamcordStopIcon;
    public tk2dTextMesh CoinLabel;

    public GameObject GooglePlay;
    public GameObject GameCenter;
    public GameObject UntiyAdsX1;
    public GameObject UntiyAdsX2;


    /// <summary>
    /// Starts true, so the ad popup stays hidden until a finished ad sets it to false. The next
    /// frame that sees the timer at "--:--" then shows the popup once and sets it back to true.
    /// </summary>
    public bool DialogShowd = true;


    /// <summary>
    /// In chapter index 11, this alone decides whether MapController is visible, both in Start and
    /// every frame in Update.
    /// </summary>
    public bool toileteCompleted = false;

    protected override void OnEscape()
    {

    }


    public void Coin() {
        Singleton<GUIGroup>.Instance.Shop2.Show();
    }
    public void UpdateCoin()
    {
        CoinLabel.text = "x" + ItemController.Instance.Coin.Value;
    }

    /// <summary>
    /// Expects a GameObject at os[1], which is destroyed after the label is refreshed and punched
    /// to 1.1 scale for 0.5 seconds; os[0] is not read here.
    /// </summary>
    public void UpdateCoinPlus(object[] os)
    {
        CoinLabel.text = "x" + ItemController.Instance.Coin.Value;

        iTween.PunchScale(CoinLabel.gameObject, Vector3.one * 1.1f, 0.5f);

        Destroy((GameObject)os[1]);
    }

    /// <summary>
    /// Update recomputes MapController every frame, so this only sets the first frame. In chapter
    /// 10, Start checks only item_cat02 while Update also checks item_cat03.
    /// </summary>
    protected override void Start()
    {
        if (EscapeGameController.Instance.CurrentChapterIndex == 11)
        {
            this.MapController.gameObject.SetActive(this.toileteCompleted);
        }
        else if (EscapeGameController.Instance.CurrentChapterIndex == 10)
        {
            this.MapController.gameObject.SetActive(!ItemController.Instance.Contains("item_cat02"));
        }
        else
        {
            this.MapController.gameObject.SetActive(true);
        }

        base.Start();
        this.UpdateCoin();

        // GooglePlay is shown and GameCenter hidden without any condition.
        GooglePlay.SetActive(true);
        GameCenter.SetActive(false);



    }


    /// <summary>
    /// MapIcon shows only when the stored "MapIcon" value is exactly 1; a missing key reads as 0
    /// and hides it.
    /// </summary>
    public void GameStart()
    {
        this.MapIcon.gameObject.SetActive(PlayerPrefs.GetInt("MapIcon", 0) == 1);
    }

    protected override void OnPanelShowing()
    {

    }

    public void Christmasgift()
    {

  

    }

    IEnumerator ShowGiftDialog()
    {
        // Waits two seconds before showing the gift message dialog.
        yield return new WaitForSeconds(2f);
        MessageGiftDialog.Show(Localize.Format(Strings.LK_Christmasgift2), DialogButtons.OK);
    }

    protected override void Update()
    {
        base.Update();

        if (EscapeGameController.Instance.CurrentChapterIndex == 11)
        {
            this.MapController.gameObject.SetActive(this.toileteCompleted);
        }
        else if (EscapeGameController.Instance.CurrentChapterIndex == 10)
        {

            this.MapController.gameObject.SetActive(!ItemController.Instance.Contains("item_cat02") && !ItemController.Instance.Contains("item_cat03"));
        }
        else
        {
            this.MapController.gameObject.SetActive(true);
        }

        // Any result other than "--:--" hides both ad buttons. At "--:--" the hour decides between
        // the X2 button (hours 12 and 21) and the X1 button.
        var result = GameController.Instance.intervalHealer.GetTimeRemaining(IntervalHealer.MOVIE_REWARD);

        if ("--:--" != result)
        {
            UntiyAdsX2.SetActive(false);
             UntiyAdsX1.SetActive(false);
        }
        else if ( "--:--" == result)
        {
            var bonusTime = IsTime();
            UntiyAdsX2.SetActive(bonusTime);
            UntiyAdsX1.SetActive(!bonusTime);
            if (!DialogShowd) {
                DialogShowd = true;
            

                // The popup is loaded from Resources each time and placed 100 units along the z
                // axis from the UI camera's z. Its text is chosen by the same bonus-hour check.
                var md= (Instantiate(Resources.Load("GamePrefabs/MovieDialog")) as GameObject).GetComponent<MessageDialog>();
                md.Yes.SetActive(true);
                md.No.SetActive(true);

                if (bonusTime)
                {
                    md.Message.text = Localize.Format(Strings.LK_MADS_POPUP_DESCRIPTION_02);
                }
                else {
                    md.Message.text = Localize.Format(Strings.LK_MADS_POPUP_DESCRIPTION_01);
                }
                md.transform.position = Vector3.forward * (GameManager.Display.UICamera.transform.position.z + 100f);
                md.Show();
                md.Callback = (a) =>
                {
                    // Only the No button starts MovieAd; Yes just closes the dialog.
                    if (a == DialogButtons.No)
                    {
                        MovieAd();
                    }
                };
            }
        }
    }
    public void GamePause()
    {
        GameController.Instance.GamePause();
    }
    public void GameResult()
    {
        GameController.Instance.GameClear();
    }

    /// <summary>
    /// Each Show*Controller method follows the same order: EscapeGameController.Start, then
    /// activate that mini game, then its GameStart.
    /// </summary>
    public void ShowLightController()
    {
        EscapeGameController.Instance.Start();
        EscapeGameController.Instance.LightGame.gameObject.SetActive(true);
        EscapeGameController.Instance.LightGame.GameStart();
    }

    public void ShowPuzzleController()
    {

        EscapeGameController.Instance.Start();
        EscapeGameController.Instance.PuzzleGame.gameObject.SetActive(true);
        EscapeGameController.Instance.PuzzleGame.GameStart();
    }

    public void ShowMatchController()
    {
        EscapeGameController.Instance.Start();
        EscapeGameController.Instance.MatchGame.gameObject.SetActive(true);
        EscapeGameController.Instance.MatchGame.GameStart();
    }

    public void ShowPasswordController()
    {
        EscapeGameController.Instance.Start();
        EscapeGameController.Instance.PasswordGame.gameObject.SetActive(true);
        EscapeGameController.Instance.PasswordGame.GameStart();
    }

    public void ShowLockController()
    {
        EscapeGameController.Instance.Start();
        EscapeGameController.Instance.LockGame.gameObject.SetActive(true);
        EscapeGameController.Instance.LockGame.GameStart();
    }

    /// <summary>
    /// Toggles the bag between shown and hidden. All input is ignored while a Tutorial instance
    /// exists.
    /// </summary>
    public void Bag()
    {
        if (Singleton<Tutorial>.Instance == null)
        {
            if (Singleton<GUIGroup>.Instance.Bag.Status == PanelStatus.Showed)
            {
                Singleton<GUIGroup>.Instance.Bag.Hide();
            }
            else
            {
                Singleton<GUIGroup>.Instance.Bag.Show();
            }
        }
    }

    public void Memo()
    {
        if (Singleton<Tutorial>.Instance == null)
        {
            Singleton<GUIGroup>.Instance.Memo.Show();
        }
    }

    public void Map()
    {
        Singleton<GUIGroup>.Instance.Map.Show();
    }

    public void Setting()
    {
        if (Singleton<Tutorial>.Instance == null)
        {
            Singleton<GUIGroup>.Instance.Setting.TitleButton.SetActive(true);
            Singleton<GUIGroup>.Instance.Setting.Show();
        }
    }

    public void Hint()
    {
        // During the tutorial, the hint button also advances it. The hint panel opens either way,
        // unlike Bag, Memo and Setting.
        if (Singleton<Tutorial>.Instance != null) {
            Singleton<Tutorial>.Instance.Next();
           
        }
        Singleton<GUIGroup>.Instance.Hint.Show();
    }

    public void KamcordStart()
    {
       
    }

    public void KamcordStop()
    {
       
    }

    public void KamcordShare()
    {
       
    }

    public void ShowAchivements()
    {
        // Achievements are requested only from the sign-in callback, so they open after sign-in.
        GameManager.Service.GooglePlus.SignIn(() =>
        {
            GameManager.Service.GooglePlus.ShowAchievements();
        });
    }



    /// <summary>
    /// Nothing happens if no ad is ready. A reward is given only for ShowResult.Finished, so a
    /// skipped or failed ad gives nothing.
    /// </summary>
    public void MovieAd()
    {
        if (UnityEngine.Advertisements.Advertisement.isReady())
        {
            UnityEngine.Advertisements.ShowOptions opt = new UnityEngine.Advertisements.ShowOptions();

            opt.resultCallback = (r) =>
            {
                if (r == UnityEngine.Advertisements.ShowResult.Finished)
                {
                    // The hour is checked when the ad finishes, not when it starts, so an ad
                    // started at 11:59 and finished at 12:00 pays coin2.
                    if (IsTime())
                    {
                        Singleton<PurchaseReceiver>.Instance.Purchased(PurchaseItems.coin2);
                    }
                    else {
                        Singleton<PurchaseReceiver>.Instance.Purchased(PurchaseItems.coin1);
                    }
                   // Resetting the movie count and clearing DialogShowd lets Update show the popup
                   // again the next time the timer reads "--:--".
                   GameController.Instance.SetMovieCount(0);
                    DialogShowd = false;
                }
            };
           
            UnityEngine.Advertisements.Advertisement.Show(null, opt);
        }
    }

    /// <summary>
    /// Uses local time and checks the hour only, so it is true from 12:00 to 12:59 and from 21:00
    /// to 21:59.
    /// </summary>
    public bool IsTime()
    {
        var h = DateTime.Now.Hour;

        if (h == 12)
        {
            return true;
        }
        else if (h == 21)
        {
            return true;
        }


        return false;
    }

    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            //12時か21時の通知を設定する
            var dt = DateTime.Now;

            var h = dt.Hour;
            // The default is tomorrow at 12:00, used from 21:00 onward. Before 12 the target is
            // today at 12:00; from 12 to 20 it is today at 21:00. For example, 13:30 gives 21:00,
            // which is 27000 seconds, and 22:15 gives 12:00 tomorrow, which is 49500 seconds.
            var hourDt = dt.Date.AddDays(1).AddHours(12);
            if (h < 12)
            {
                hourDt = new DateTime(dt.Year, dt.Month, dt.Day, 12, 0, 0);

            }
            else if (h < 21)
            {
                hourDt = new DateTime(dt.Year, dt.Month, dt.Day, 21, 0, 0);
            }

            var untilNotification = hourDt - dt;

            // The cast drops fractional seconds, and only a positive delay is registered.
            var seconds = (int)untilNotification.TotalSeconds;

            if (seconds > 0)
            {
                Debug.Log("RegistNotification:" + seconds);
                Native.RegistNotification(seconds, Localize.Format(Strings.LK_PUSH_TITLE), Localize.Format(Strings.LK_PUSH_CONTENT));
            }


        }
    }
}
