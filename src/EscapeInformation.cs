/*
 * Content that plays CloseSound when closed and lets a button hand over an item. GetItem hides the
 * button, and when the button's Tag carries an EscapeItem, hides the detail panel and opens that
 * item's detail.
 */
using UnityEngine;

public class EscapeInformation : EscapeContent
{
    public bool HideCloseButton;

    public string CloseSound;

    public override void OnClosed()
    {
        base.OnClosed();
        GameManager.Sound.PlaySE(CloseSound);
    }

    // The button's Tag holds the EscapeItem picked up from the picture.
    public void GetItem(Button button)
    {
        button.gameObject.SetActive(false);
        EscapeItem item = button.Tag != null ? button.Tag.GetComponent<EscapeItem>() : null;
        if (item != null)
        {
            Singleton<GUIGroup>.Instance.Detail.Hide();
            EscapeGameController.Instance.CallItemDetailPanel(item);
        }
    }
}
