/*
 * Touching the bed hides Paper when the red paper item is already held, and completion triggered
 * by the content happens only while that item is held. GetItem disables the collider before
 * handing the button on to the content.
 */
using UnityEngine;

public class S4BedTouchEventItem : TouchEventItem {
    public GameObject ColliderObject;
    public GameObject Paper;

    void GetItem(Button button) {
        ColliderObject.SetActive(false);
        ((EscapeInformation)Content).GetItem(button);
    }

    #region implemented abstract members of EventItem

    public override void OnTouch (GameObject gameObject)
    {
        if(ItemController.Instance.Contains("item_redpaper")) {
            Paper.SetActive(false);
        }
        base.OnTouch (gameObject);
    }

    public override void CompletedByContent ()
    {
        if(ItemController.Instance.Contains("item_redpaper")) {
            base.CompletedByContent ();
        }
    }

    #endregion
}
