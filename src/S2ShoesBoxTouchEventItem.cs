/*
 * This is a shoe box with left and right doors, shown by toggling four objects. The puzzle
 * collider is active only while the left door is open. The state is saved under SaveKey plus
 * "Type" as 0 for right open, 1 for left open and 2 for closed, and Awake rebuilds the view from
 * it. Touches are routed by the touched object's name.
 */
using UnityEngine;

public class S2ShoesBoxTouchEventItem : TouchEventItem {
    public GameObject OpenLeft;
    public GameObject OpenRight;
    public GameObject PuzzleCollider;
    public GameObject Close;

    /// <summary>
    /// In memory this holds the side opened last, even while the box is closed, so touches on Close
    /// alternate sides; the saved value instead becomes 2 whenever the box is closed.
    /// </summary>
    public int Type;

    public bool CanOpenLeft;

    public void OpenLeftDoor() {
        OpenLeft.SetActive(true);
        PuzzleCollider.SetActive(true);
        Close.SetActive(false);
        OpenRight.SetActive(false);
    }

    public void CloseDoor() {
        OpenLeft.SetActive(false);
        OpenRight.SetActive(false);
        PuzzleCollider.SetActive(false);
        Close.SetActive(true);
    }

    public void OpenRightDoor() {
        OpenLeft.SetActive(false);
        PuzzleCollider.SetActive(false);
        Close.SetActive(false);
        OpenRight.SetActive(true);
    }

    void Awake() {
        Type = PlayerPrefs.GetInt(SaveKey + "Type", 0);
        // A saved value outside 0 to 2 matches no case and leaves the objects as set in the scene.
        Debug.Log(Type);
        switch (Type)
        {
            case 0:
                OpenRightDoor();
                break;
            case 1:
                OpenLeftDoor();
                break;
            case 2:
                CloseDoor();
                break;
        }
    }

    #region implemented abstract members of TouchEventItem

    public override void OnTouch (GameObject gameObject)
    {
        if(gameObject.name == "OpenLeft") {
            // Closing from the left sets Type 1, so the next touch on Close opens the right door.
            Type = 1;
            CloseDoor();
            PlayerPrefs.SetInt(SaveKey + "Type", 2);
            GameManager.Sound.PlaySE(Sounds.se_tobira);
        } else if(gameObject.name == "Puzzle") {
            EscapeSmallGame s = Content as EscapeSmallGame;
            if(s != null) {
                EscapeGameController.Instance.CallGamePanel(s);
            }
        } else if(gameObject.name == "OpenRight") {
            // The right door closes only when CanOpenLeft is set; otherwise this touch does
            // nothing.
            if(CanOpenLeft) {
                Type = 0;
                CloseDoor();
                PlayerPrefs.SetInt(SaveKey + "Type", 2);
                GameManager.Sound.PlaySE(Sounds.se_tobira);
            }
        } else if(gameObject.name == "Close") {
            // Type 2, which is what Awake reads back after closing, opens the left door, as does
            // Type 0.
            if(Type == 0 || Type == 2) {
                OpenLeftDoor();
                PlayerPrefs.SetInt(SaveKey + "Type", 1);
            } else if(Type == 1) {
                OpenRightDoor();
                PlayerPrefs.SetInt(SaveKey + "Type", 0);
            }
            GameManager.Sound.PlaySE(Sounds.se_tobira);
        }
    }

    #endregion
}
