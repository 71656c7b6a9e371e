/*
 * Waits until every item in EventItems is completed with the Bag, Detail and ItemDetail panels
 * hidden for NeedTime seconds. It then runs a locked scene: the flashlight flickers, crawling and
 * eating sounds play, the Mouse item is hidden, and a heartbeat loop starts. The scene ends with
 * another flicker before completing and restoring the HUD. PlayHeart and HeartSpace are public,
 * and S6CheckAllToEndEventItem also sets them.
 */
using UnityEngine;
using System.Collections;

public class S6CheckAllEventItem : EventItem
{
    public EventItem[] EventItems;

    public float NeedTime;

    public float time;

    public Flashlight light;

    public EventItem Mouse;

    public bool PlayHeart = false;

    public float HeartSpace = 0.5f;

    private void LateUpdate()
    {
        if (!IsCompleted && !IsCompleting)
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
                // time is never reset here, so an open panel only pauses the count.
                time += Time.deltaTime;
                if (NeedTime <= time)
                {
                    IsCompleting = true;

                    Chapter.IsLock = true;
                    StartCoroutine(CompleteCoroutine());
                }
            }
        }

        if (PlayHeart)
        {
            // time is shared with the countdown above, which has stopped once IsCompleting is set.
            // It is already at least NeedTime when PlayHeart turns on, so the first beat plays on
            // the next frame, and after that about every HeartSpace seconds, 0.5 by default.
            time += Time.deltaTime;
            if (HeartSpace <= time)
            {
                time = 0;
                GameManager.Sound.PlaySE(Sounds.se_heart);
            }
        }
    }

    IEnumerator CompleteCoroutine()
    {
        Singleton<GUIGroup>.Instance.HUD.gameObject.SetActive(false);

        // Five 0.05 s on and off pairs give a 0.5 s flicker that ends with the light off.
        for (int i = 0; i < 5; i ++)
        {
            light.On();
            yield return new WaitForSeconds(0.05f);
            light.Off();
            yield return new WaitForSeconds(0.05f);
        }

        yield return new WaitForSeconds(2);

        GameManager.Sound.PlaySE(Sounds.se_haizuri);

        yield return new WaitForSeconds(7);

        GameManager.Sound.PlaySE(Sounds.se_eat2);

        PlayHeart = true;

        Mouse.gameObject.SetActive(false);

        // The heartbeat keeps playing during this wait and after completion, since nothing here
        // sets PlayHeart back to false.
        yield return new WaitForSeconds(8);

        // The order is reversed from the first flicker so that the light ends on.
        for (int i = 0; i < 5; i ++)
        {
            light.Off();
            yield return new WaitForSeconds(0.05f);
            light.On();
            yield return new WaitForSeconds(0.05f);
        }

        Chapter.IsLock = false;
        Complete();

        Singleton<GUIGroup>.Instance.HUD.gameObject.SetActive(true);
    }
}
