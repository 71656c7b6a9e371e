/*
 * Publishes itself as a static instance when initialized. On completion, it unlocks the chapter
 * and fades to the next chapter.
 */
using UnityEngine;

public class UnlockGameS2GotoNextEventItem : TouchEventItem
{
    public GameObject TouchObjectLink;

    public static UnlockGameS2GotoNextEventItem Instance;

    public bool IsUnlocking;

    public GameUnlockEscapeInformation Information;

    public override void Initialize()
    {
        base.Initialize();

        UnlockGameS2GotoNextEventItem.Instance = this;
    }

    public override void OnTouch(GameObject gameObject)
    {
        base.OnTouch(gameObject);
    }

    public override void Complete()
    {
        // Chapter.UnLock runs on every call, including calls made while the item is already
        // completing.
        Chapter.UnLock();

        // The IsCompleting check keeps base.Complete and the fade to the next chapter to one run.
        if (!IsCompleting)
        {
            base.Complete();

            Singleton<GUIGroup>.Instance.Fade(delegate
            {
                EscapeGameController.Instance.NextChapter();
            }, delegate
            {
            });
        }
    }
}
