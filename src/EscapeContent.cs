/*
 * Base for content shown in a detail or game panel, with Parent as the panel holding it. OnCreate
 * shows the localized text in a detail panel when LocalizeKey is set. Unlock clears the coin price
 * and hides the unlock button on whichever panel type Parent is.
 */
using UnityEngine;

public class EscapeContent : MonoBehaviour
{
    public Panel Parent;

    public string LocalizeKey;

    public int CoinToUnlock;

    public virtual void OnCreate()
    {
        DetailPanel detail = Parent as DetailPanel;
        if (detail != null && !string.IsNullOrEmpty(LocalizeKey))
        {
            detail.Show(LocalizeKey);
        }
    }

    public virtual void OnClosed()
    {
        // After this, SetUnlockButton reaches no panel.
        Parent = null;
    }

    // Called once the coins are paid.
    public virtual void Unlock()
    {
        CoinToUnlock = 0;
        SetUnlockButton(false);
    }

    protected void SetUnlockButton(bool active)
    {
        DetailPanel detail = Parent as DetailPanel;
        if (detail != null)
        {
            detail.SetUnlockButton(active);
        }
        GamePanel game = Parent as GamePanel;
        if (game != null)
        {
            game.SetUnlockButton(active);
        }
    }
}
