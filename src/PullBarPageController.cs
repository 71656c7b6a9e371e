/*
 * Builds swipeable pages of buttons and images from the element data that PullBarService returns,
 * then lets the player drag PageParent sideways to flip between them. CreatePages must run first:
 * its callback fills PageParent with one child per page, spaced SpaceOfPage apart in x, and sets
 * PageCount. Every frame, Update reads mouse input. While the button is held it moves PageParent
 * with the finger and picks CurrentPage from the drag; once released it eases PageParent back to
 * the rest position x = CurrentPage * -SpaceOfPage. Next, Previous and FormatPages change
 * CurrentPage directly, and Update's easing carries out the move.
 */
using System;
using System.Linq;
using UnityEngine;
using Random=UnityEngine.Random;

/// <summary>
/// プルバー内のページのコントロール
/// </summary>
public class PullBarPageController : MonoBehaviour {
    #region Public
    public Camera GUICamera;
    /// <summary>
    /// リンクボタン
    /// </summary>
    public LinkButton LinkButtonPrefab;

    /// <summary>
    /// アプリリンクボタン
    /// </summary>
    public AppButton AppLinkButtonPrefab;

    /// <summary>
    /// イメージプレハブ
    /// </summary>
    public Image ImagePrefab;

    /// <summary>
    /// ステージボタンサイズ
    /// </summary>
    public Vector2 StageButtonSize;

    /// <summary>
    /// ページ間の距離
    /// </summary>
    public float SpaceOfPage;

    /// <summary>
    /// ページの親オブジェクト
    /// </summary>
    public Transform PageParent;

    /// <summary>
    /// 最終ステージ数
    /// </summary>
    public int StageCount;

    /// <summary>
    /// ページ数
    /// </summary>
    public int PageCount;

    /// <summary>
    /// スタートポジション
    /// </summary>
    public Vector3 StartPosition;

    /// <summary>
    /// スタートページポジション
    /// </summary>
    public Vector3 StartPagesPosition;

    /// <summary>
    /// 現在のページ
    /// </summary>
    public int CurrentPage;

    /// <summary>
    /// 開始時のページ
    /// </summary>
    public int StartPage;

    /// <summary>
    /// 移動速度
    /// </summary>
    public float MoveSpeed;

    /// <summary>
    /// アクティブ化するまでの移動時間
    /// </summary>
    public float ActiveMoveTime;

    /// <summary>
    /// アクティブ化時の移動距離
    /// </summary>
    public float ActiveDistance;

    /// <summary>
    /// 移動時間
    /// </summary>
    public float MoveTime;

    /// <summary>
    /// ステージのボタンデータ
    /// </summary>
    public PageButton[] PageButtons;

    /// <summary>
    /// サーバーでの生成状況
    /// </summary>
    public bool IsCreated;

    /// <summary>
    /// サーバー
    /// </summary>
    public PullBarService Service = new PullBarService();

    /// <summary>
    /// オブジェクトページ
    /// </summary>
    public GameObject[] Pages;

    /// <summary>
    /// プルボタン
    /// </summary>
    public GameObject PullButton;
    #endregion

    #region Public
    #region Stage
    /// <summary>
    /// サーバーのデータよりページを作成
    /// </summary>
    public void CreatePages() {
        // The callback runs when the request coroutine finishes, and PullButton is shown even when
        // the server reports no data and pages is null.
        Service.RequestApps((pages) => {
            PullButton.SetActive(true);
            if(pages == null)
                return;
            // PageCount is the number of distinct page keys, not the highest key, so keys 1, 2 and
            // 5 give three pages.
            PageCount = pages.Count;
            PageParent.Clear();
            int i = 0;
            // Dictionary order is not defined, so the keys are sorted to lay pages out in
            // ascending page number starting at x = 0.
            var sorted = pages.Keys.ToList();
            sorted.Sort();
            foreach(var pagekey in sorted) {
                var page = new GameObject("page" + (i + 1));
                page.transform.parent = PageParent;
                // With SpaceOfPage 10, the third page (i = 2) sits at local x 20.
                page.transform.localPosition = new Vector3(i * SpaceOfPage, 0 ,0);
                foreach(var element in pages[pagekey]) {
                    GameObject elementObject = null;
                    if(element.type == PullBarService.ElementTypes.AppButton) {
                        var button = GameManager.Instantiate<AppButton>(AppLinkButtonPrefab);
                        button.SetTexture(element.icon, element.label, 0);
                        button.Url = element.googleplay;
                        elementObject = button.gameObject;
                    } else if(element.type == PullBarService.ElementTypes.LinkButton) {
                        var button = GameManager.Instantiate<LinkButton>(LinkButtonPrefab);
                        elementObject = button.gameObject;
                        // If both texture and poster are given, poster is applied last and wins.
                        if(element.texture != null)
                            button.SetTexture(element.texture, 0);
                        if(element.poster != null)
                            button.SetTexture(element.poster, 0);
                        button.Url = element.link;
                        // A link button falls back to the Google Play link when no link is given
                        // or it is empty.
                        if(string.IsNullOrEmpty(button.Url))
                            button.Url = element.googleplay;
                    } else if(element.type == PullBarService.ElementTypes.Image) {
                        var img = GameManager.Instantiate<Image>(ImagePrefab);
                        elementObject = img.gameObject;
                        img.SetTexture(element.texture, 0);
                    }
                    elementObject.transform.parent = page.transform;
                    // Element coordinates are local to the page object, so each page's layout
                    // moves with it.
                    elementObject.transform.localPosition = new Vector3(element.x, element.y, element.z);
                }
                i++;
            }
        });
    }

    /// <summary>
    /// ページの位置を調整
    /// </summary>
    public void FormatPages() {
        IsCreated = true;
        // Puts the objects in Pages on the same grid as CreatePages and returns to the first page,
        // so Pages must hold at least PageCount entries.
        for(int i = 0; i < PageCount; i++) {
            Pages[i].transform.localPosition = new Vector3(i * SpaceOfPage, 0, 0);
        }
        CurrentPage = 0;
    }

    /// <summary>
    /// 次へ
    /// </summary>
    public void Next() {
        // Wraps from the last page back to the first.
        if(CurrentPage < PageCount - 1) {
            CurrentPage++;
        } else {
            CurrentPage = 0;
        }
    }

    /// <summary>
    /// 前へ
    /// </summary>
    public void Previous() {
        if(CurrentPage > 0) {
            CurrentPage--;
        } else {
            // Wraps from the first page round to the last.
            CurrentPage = PageCount - 1;
        }
    }
    #endregion
    #endregion

    #region Private
    void Update() {
        // A press records the start point in GUICamera world space along with the bar position and
        // page, and the drag is measured from these.
        if(Input.GetMouseButtonDown(0)) {
            StartPosition = (GUICamera.ScreenToWorldPoint(Input.mousePosition));
            StartPagesPosition = PageParent.transform.position;
            StartPage = CurrentPage;
            MoveTime = 0;
        } else if(Input.GetMouseButton(0)) {
            MoveTime += Time.deltaTime;
            Vector3 Position = (GUICamera.ScreenToWorldPoint(Input.mousePosition));
            float sx = Position.x - StartPosition.x;
            // The drag picks a page only after the button has been held longer than
            // ActiveMoveTime. The offset from the start page's rest position is divided by a
            // page, rounded, and added to StartPage. Example with SpaceOfPage 10, StartPage 1
            // and StartPagesPosition.x -10: sx -6 gives (-10-6+10)/-10 = 0.6, rounded to 1, plus
            // 1 is page 2, while sx -4 gives 0.4, rounded to 0, so the page stays 1.
            if(MoveTime > ActiveMoveTime) {
                CurrentPage = Mathf.RoundToInt((StartPagesPosition.x + sx + StartPage * SpaceOfPage) / -SpaceOfPage) + StartPage;
                int page = Mathf.Clamp(CurrentPage, 0, PageCount - 1);
                if(CurrentPage != page)
                    CurrentPage = page;
            }
            Vector3 v = new Vector3(StartPagesPosition.x + sx, PageParent.transform.position.y, PageParent.transform.position.z);
            // Changes of 0.1 units or less are skipped, so the bar stays put until the finger has
            // moved further than that.
            if(Vector3.Distance(v, PageParent.transform.position) > 0.1)
                PageParent.transform.position = v;
        } else if(Input.GetMouseButtonUp(0)) {
            // A press shorter than ActiveMoveTime counts as a flick. If it travelled more than
            // ActiveDistance in x, it moves one page: a leftward swipe goes to the next page, a
            // rightward one to the previous. The result is clamped at both ends rather than
            // wrapped.
            if(MoveTime < ActiveMoveTime) {
                var Position = (GUICamera.ScreenToWorldPoint(Input.mousePosition));
                if(Mathf.Abs(StartPosition.x - Position.x) > ActiveDistance) {
                    if(StartPosition.x > Position.x) {
                        CurrentPage = Mathf.Clamp(CurrentPage + 1, 0, PageCount - 1);
                    } else {
                        CurrentPage = Mathf.Clamp(CurrentPage - 1, 0, PageCount - 1);
                    }
                }
            }
        } else {
            // With no input, the bar eases toward the current page's rest position each frame and
            // stops once it is within 0.1 units.
            Vector3 v = new Vector3(CurrentPage * -SpaceOfPage, PageParent.transform.position.y, PageParent.transform.position.z);
            if (Vector3.Distance(v, PageParent.transform.position) > 0.1)
                PageParent.transform.position = Vector3.Lerp(PageParent.transform.position, v, Time.deltaTime * MoveSpeed);
        }
        for(int i = 0; i < PageButtons.Length; i++)
            PageButtons[i].SetFocus(i == CurrentPage);
    }
    #endregion
}
