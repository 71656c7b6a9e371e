/*
 * Slides the pull bar open and shut, and starts loading its pages when the panel starts. Pull
 * switches between the open and closed local y positions with a half-second iTween move, and
 * IsOpen records which one was last asked for.
 */
using UnityEngine;

/// <summary>
/// USPBarPullのパネル
/// </summary>
public class PullBarPanel : Panel {
    #region Public
    /// <summary>
    /// 引っ張るバー
    /// </summary>
    public GameObject PullBar;

    /// <summary>
    /// 引っ張るバー内のページコントロール
    /// </summary>
    public PullBarPageController PageController;

    /// <summary>
    /// 閉じた時のXpos
    /// </summary>
    public float CloseX;

    /// <summary>
    /// 閉じた時のYpos
    /// </summary>
    public float CloseY;

    /// <summary>
    /// 開いた時のXpos
    /// </summary>
    public float OpenX;

    /// <summary>
    /// 開いた時のYpos
    /// </summary>
    public float OpenY;

    /// <summary>
    /// 開いているか
    /// </summary>
    public bool IsOpen;

    /// <summary>
    /// 初期化したか
    /// </summary>
    public bool IsInitialized;
    #endregion

    #region Implements Panel
    /// <summary>
    /// Init of MonoBehaviour.
    /// </summary>
    protected override void Start() {
        base.Start();

        // Page content is requested at start, before the player ever pulls the bar.
        PageController.CreatePages();
    }
    #endregion
    #region Public
    /// <summary>
    /// PULLボタン押下時
    /// </summary>
    public void Pull() {
        if(!IsOpen) {
            if(!IsInitialized) {
                IsInitialized = true;
            }

            BarOpen();
        } else {
            BarClose();
        }

        // IsOpen is flipped only after the move has started, so each Pull reverses the one before
        // it.
        IsOpen = !IsOpen;
    }
    #endregion

    #region Private
    public void BarOpen() {
        // Only y is tweened, in local coordinates, and x stays where it is.
        iTween.MoveTo(PullBar.gameObject, iTween.Hash("y", OpenY, "time", 0.5, "islocal", true));
    }

    public void BarClose() {
        iTween.MoveTo(PullBar.gameObject, iTween.Hash("y", CloseY, "time", 0.5, "islocal", true));
    }
    #endregion
}
