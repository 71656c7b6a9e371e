/*
 * This is a sliding-tile puzzle whose solution opens a door, but only if the piece item is
 * selected when the tiles are solved. Start restores the saved IsCompleted flag and, if it is set,
 * shows the door open and clears the panel's unlock button and message. Unlock is a paid
 * auto-solve that animates each tile to its numbered cell. Update forwards to the base puzzle only
 * while no clear, completion or unlock is in progress, which freezes tile input during those
 * phases.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class S2Need4Puzzle : PuzzleController
{
    //퍼즐 완료 진행중
    public bool IsCompleteing;

    //퍼즐 완료
    public bool IsCompleted;

    public MeshFilter Sprite4;

    //정렬 진행중
    public bool isUnlocking;

    public GameObject Open;
    public GameObject Close;

    //게임 클리어
    public bool GameCleared;
    public EscapeInformation InnerInfo;

    /// <summary>
    /// This is left empty so the base setup does not run at creation; Start calls base.OnCreate
    /// itself after hiding Sprite4.
    /// </summary>
    public override void OnCreate ()
    {
    }

    void Start()
    {
        Sprite4.gameObject.SetActive(false);
        base.OnCreate();
        IsCompleted = PlayerPrefs.GetInt(SaveKey + "IsCompleted", 0) == 1;
        if (!IsCompleted)
        {
            // Checked only when the saved flag is unset, so an already-opened door does not re-run
            // the completion check.
            CheckCompleted();
        }
        else
        {
            Close.SetActive(false);
            Open.SetActive(true);
            ((GamePanel)Parent).SetUnlockButton(false);
            ((GamePanel)Parent).Message.text = string.Empty;
        }
    }

    public override void GameClear ()
    {
        GameCleared = true;
        ((GamePanel)Parent).SetUnlockButton(false);
        ((GamePanel)Parent).Message.text = Localize.Format(Strings.desc_s2puzzleneed4);
        StartCoroutine(GameClearCoroutine());
        // The achievement is granted only if the auto-solve was never used; Unlock writes that
        // global flag.
        if(PlayerPrefs.GetInt("UsedUnlockForS2Need4") == 0) {
            Singleton<AchivementController>.Instance.Unlock("ACHIEVEMENT_ID_S2_NEED4");
        }
    }

    IEnumerator GameClearCoroutine()
    {
        // With any other item, or none, selected, nothing more happens here: GameCleared stays
        // true, so Update keeps the puzzle frozen with only the hint message shown.
        if (ItemController.Instance.CurrentItem == "item_piece")
        {
            ((GamePanel)Parent).Message.text = string.Empty;
            IsCompleteing = true;
            yield return new WaitForSeconds(1f);
            ItemController.Instance.UseItem();
            GameManager.Sound.PlaySE(Sounds.se_switch3);
            IsCompleted = true;
            // This is persisted so that Start shows the door already open on the next load.
            PlayerPrefs.SetInt(SaveKey + "IsCompleted", 1);

            Sprite4.SetColor(new Color(1f, 1f, 1f, 0f));
            Sprite4.gameObject.SetActive(true);
            Sprite4.ColorTo(new Color(1f, 1f, 1f, 1f), 1f);

            yield return new WaitForSeconds(1.5f);
            Close.SetActive(false);
            Open.SetActive(true);
            GameManager.Sound.PlaySE(Sounds.se_tobira);
            
        }
    }

    protected override void Update ()
    {
        if(!GameCleared && !IsCompleteing && !isUnlocking) {
            base.Update ();
        }
    }

    private void GetItem() {
        // The first call plays an atmosphere sound; once the global key is set, later calls blank
        // the detail panel's close sound instead.
        if(PlayerPrefs.GetInt("Chapter5Controller", 0) == 0) {
            GameManager.Sound.PlaySE(Sounds.se_darkatmosphere);
        } else {
            InnerInfo.CloseSound = string.Empty;
        }
        EscapeGameController.Instance.CallDetailPanel(InnerInfo);
        PlayerPrefs.SetInt("Chapter5Controller", 1);
    }

    public override void Unlock ()
    {
        // This is set before the coroutine starts so Update stops passing input to the puzzle
        // while tiles move; the coroutine clears it after 1.1 s.
        isUnlocking = true;
        StartCoroutine (UnlockCoroutine ());
        PlayerPrefs.SetInt("UsedUnlockForS2Need4", 1);
        PlayerPrefs.Save();
        Track.OnPurchase("s2puzzle", 1, 10);
    }

    IEnumerator UnlockCoroutine() {
        yield return new WaitForSeconds(0.5f);
        for (int y=0;y<GridY;y++) {
            for (int x=0;x<GridX;x++) {
                PuzzleItem p = PuzzleItems [y, x];
                if (p != null) {
                    // The target cell comes from the tile's number on a four-column layout; for
                    // example, Number 6 gives X 2 and Y 1.
                    p.X = p.Number % 4;
                    p.Y = p.Number / 4;

                    iTween.MoveTo (p.gameObject, iTween.Hash (
                        "position", GetPosition (p.Y, p.X),
                        "islocal", true,
                        "time", 0.5,
                        "easetype", iTween.EaseType.linear));
                }
            }
        }
        // The matrix is rebuilt from the new X and Y values and saved immediately, while the 0.5 s
        // move tweens are still running.
        ReFormatMatrix();
        SaveGame();
        yield return new WaitForSeconds(0.6f);
        isUnlocking = false;
    }
}
