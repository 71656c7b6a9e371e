/*
 * Shows the hint list for the current chapter and a detail view for one hint. HintPanel rebuilds
 * its rows each time it starts showing and refuses to hide while the detail view is open. It
 * disables its NGUI event camera while the detail or the shop is up. Every frame it greys out the
 * free-coin movie button while the reward timer runs.
 */
using UnityEngine;
using System;

public class HintDetailPanel : Panel
{
    public tk2dTextMesh Title;

    public tk2dTextMesh Content;

    /// <summary>
    /// Title and content are looked up by adding "_title" and "_content" to the hint's Key.
    /// </summary>
    public void Show(HintData data)
    {
        Title.text = Localize.Format(data.Key + "_title");
        Content.text = Localize.Format(data.Key + "_content");
        base.Show();
    }

    protected override void OnPanelShowing()
    {
        // Turns off the hint list's NGUI camera while the detail is shown; OnPanelHided turns it
        // back on.
        Singleton<GUIGroup>.Instance.Hint.NGUICamera.enabled = false;
    }

    protected override void OnPanelHided()
    {
        Singleton<GUIGroup>.Instance.Hint.NGUICamera.enabled = true;
    }
}


public class HintPanel : Panel
{

    public Transform HintParent;
    public HintItem HintItemPrefab;

    public Camera DialogCamera;

    public UICamera NGUICamera;

    public tk2dTextMesh CoinLabel;

    public HintDetailPanel Detail;


    public tk2dTextMesh MovieLabel;

    public tk2dBaseSprite MovieButton;

    public tk2dBaseSprite MovieIcon;


    /// <summary>
    /// Ignores hide requests while the detail panel is active, so the detail must be closed first.
    /// </summary>
    public override void Hide()
    {
        if (Detail.gameObject.activeInHierarchy == false)
        {
            base.Hide();
        }
    }

    protected override void OnPanelShowing()
    {
        base.OnPanelShowing();

        Singleton<GUIGroup>.Instance.Hint.NGUICamera.enabled = true;


        HintParent.Clear();
        var row = 0;
        for (int i = 0; i < MasterDates.Hints.Count; i++)
        {
            var hint = MasterDates.Hints[i];
            // Stage -1 hints appear in every chapter. Only matching hints take a row, 100 units
            // apart going down. For stages [-1, 2, 5] in chapter 5, the -1 hint sits at y 0, the 5
            // hint at y -100, and the 2 hint is skipped.
            if (hint.Stage == EscapeGameController.Instance.CurrentChapterIndex || hint.Stage == -1)
            {


                HintItem item = GameManager.Instantiate<HintItem>(HintItemPrefab);



                item.transform.parent = HintParent;

                item.Initialize(hint);

                item.transform.localPosition = new Vector3(0, row * -100, 0);

                row++;
            }
        }

        MovieLabel.text = Localize.Format(Strings.hit_free_coin);

    }


    public void ShowShop() {
        // The NGUI camera is disabled before the shop opens.
        Singleton<GUIGroup>.Instance.Hint.NGUICamera.enabled = false;
        Singleton<GUIGroup>.Instance.Shop.Show();
    }

    public void ShowMovie() {
        // Needs an ad ready and movieCount above zero. A finished ad pays coin1 and sets the count
        // to 0, so no further ad plays here until the count is raised again.
        if (UnityEngine.Advertisements.Advertisement.isReady() && GameController.Instance.movieCount > 0)
        {
            UnityEngine.Advertisements.ShowOptions opt = new UnityEngine.Advertisements.ShowOptions();

            opt.resultCallback = (r) =>
            {
                if (r == UnityEngine.Advertisements.ShowResult.Finished)
                {
                    Singleton<PurchaseReceiver>.Instance.Purchased(PurchaseItems.coin1);
                    GameController.Instance.SetMovieCount( 0);
                }
            };

            UnityEngine.Advertisements.Advertisement.Show(null, opt);
        }
    }

    protected override void Update()
    {
        base.Update();


        var result = GameController.Instance.intervalHealer.GetTimeRemaining(IntervalHealer.MOVIE_REWARD);

        // While the reward timer runs, the label shows the remaining time and the button and icon
        // are tinted 0.4 grey. At "--:--" both return to full white.
        if ("--:--" != result)
        {
            this.MovieLabel.text = Localize.Format(Strings.hit_free_coin1) + Environment.NewLine + Localize.Format(Strings.hit_free_coin2, result);
            MovieButton.color = MovieIcon.color  = new Color(0.4f, 0.4f, 0.4f, 1f);
        }
        else {
            this.MovieLabel.text = Localize.Format(Strings.hit_free_coin);
            MovieButton.color = MovieIcon.color = new Color(1f, 1f, 1f, 1f);
        }
    }

}
