/*
 * Waits until every item in EventItems reports completion while the Bag, Detail and ItemDetail
 * panels are all hidden, lets that state last NeedTime seconds, then locks the chapter and plays a
 * short shower scene before moving to the next chapter. LateUpdate does the polling and timing,
 * CompleteCoroutine runs the scene, and Complete hands off to the fade.
 */
using UnityEngine;
using System.Collections;

public class S4CheckAllEventItem : EventItem
{
    public EventItem[] EventItems;

    public float NeedTime;

    public float time;

    public override void Complete()
    {
        // Base completion runs first, and only then does the fade start, with NextChapter as the
        // first callback and an empty second one.
        base.Complete();
        Singleton<GUIGroup>.Instance.Fade(() =>
            {
                EscapeGameController.Instance.NextChapter();
            }, () =>
            {
            }
        );
    }

    private void LateUpdate()
    {
        if (!IsCompleting)
        {
            // Starts true, so an empty EventItems array counts as all done.
            bool all = true;
            foreach (EventItem item in EventItems)
            {
                all &= item.IsCompleted;
            }
            if (all && !Singleton<GUIGroup>.Instance.Bag.gameObject.activeInHierarchy
                && !Singleton<GUIGroup>.Instance.Detail.gameObject.activeInHierarchy
                && !Singleton<GUIGroup>.Instance.ItemDetail.gameObject.activeInHierarchy)
            {
                // time is never reset, so an open panel only pauses the count: with NeedTime 2,
                // 1.5 s counted, then the bag opened and closed, another 0.5 s finishes it.
                time += Time.deltaTime;
                if (NeedTime <= time)
                {
                    // Set before the coroutine starts so later frames skip the whole check and the
                    // scene runs once.
                    IsCompleting = true;
                    Chapter.IsLock = true;
                    StartCoroutine(CompleteCoroutine());
                }
            }
        }
    }

    IEnumerator CompleteCoroutine()
    {
        Singleton<GUIGroup>.Instance.HUD.gameObject.SetActive(false);
        GameManager.Sound.PlaySE(Sounds.se_shower);
        yield return new WaitForSeconds(1);
        Singleton<GUIGroup>.Instance.Text.Show(Strings.text_s4_shower);
        yield return new WaitForSeconds(3);
        Complete();
    }
}
