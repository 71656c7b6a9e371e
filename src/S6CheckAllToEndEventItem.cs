/*
 * Waits until every item in EventItems is completed with the Bag, Detail and ItemDetail panels
 * hidden for NeedTime seconds. It then runs a final locked scene: a delay, a flashlight flicker, a
 * crawling sound, and a heartbeat started through the linked S6CheckAllEventItem. Complete runs
 * partway through, and the light is restored, the chapter unlocked and the HUD shown about 18
 * seconds after the start.
 */
using UnityEngine;
using System.Collections;

public class S6CheckAllToEndEventItem : EventItem
{
    public EventItem[] EventItems;

    public float NeedTime;

    public float time;

    public Flashlight light;

    public S6CheckAllEventItem CheckAllEventItem;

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
                // time is never reset, so an open panel only pauses the count.
                time += Time.deltaTime;
                if (NeedTime <= time)
                {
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

        yield return new WaitForSeconds(5);

        // Five 0.05 s pairs flicker for 0.5 s and leave the light off.
        for (int i = 0; i < 5; i ++)
        {
            light.On();
            yield return new WaitForSeconds(0.05f);
            light.Off();
            yield return new WaitForSeconds(0.05f);
        }

        yield return new WaitForSeconds(2);

        GameManager.Sound.PlaySE(Sounds.se_haizuri);

        // Uses the other item's LateUpdate heartbeat loop, with a beat about every 0.5 s.
        CheckAllEventItem.PlayHeart = true;
        CheckAllEventItem.HeartSpace = 0.5f;

        yield return new WaitForSeconds(5);
        // Completion is reported while the chapter is still locked and the HUD hidden; both are
        // restored only after the next 5 s wait and the flicker.
        Complete();
        // Calls Clear on the EffectController singleton's transform right after completing.
        Singleton<EffectController>.Instance.transform.Clear();

        yield return new WaitForSeconds(5);

        // Off then on, so the flicker ends with the light on.
        for (int i = 0; i < 5; i ++)
        {
            light.Off();
            yield return new WaitForSeconds(0.05f);
            light.On();
            yield return new WaitForSeconds(0.05f);
        }

        Chapter.IsLock = false;

        Singleton<GUIGroup>.Instance.HUD.gameObject.SetActive(true);
    }
}
