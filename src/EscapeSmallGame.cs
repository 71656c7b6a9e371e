/*
 * Base for small games. OnCreate falls back to the parent panel's GUI camera and hides the unlock
 * button when the owning event is already complete. GameClear disables the game and reports
 * completion to Owner, so paying to unlock clears the game outright.
 */
using UnityEngine;

public class EscapeSmallGame : EscapeContent
{
    public Camera GameCamera;

    public EventItem Owner;

    public override void OnCreate()
    {
        base.OnCreate();
        if (GameCamera == null)
        {
            GameCamera = Parent.GUICamera;
        }
        if (Owner != null && Owner.IsCompleted)
        {
            SetUnlockButton(false);
        }
    }

    public virtual void LoadGame()
    {
    }

    public virtual void GameStart()
    {
        enabled = true;
    }

    public virtual void SaveGame()
    {
        PlayerPrefs.Save();
    }

    public virtual void GameClear()
    {
        enabled = false;
        SetUnlockButton(false);
        if (Owner != null)
        {
            Owner.CompletedByContent();
        }
    }

    public override void Unlock()
    {
        base.Unlock();
        GameClear();
    }
}
