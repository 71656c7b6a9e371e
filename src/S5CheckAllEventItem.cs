/*
 * Waits until every item in EventItems is completed with the Bag, Detail and ItemDetail panels
 * hidden for NeedTime seconds. It then forces the mirror closed and the curtain (Lianzi) open, and
 * shows a ghost. After this, S5MirrorTouchEventItem sends the next mirror touch to StartBlood,
 * whose blood sequence ends in Complete. Complete moves to chapter 6 and enables the map icon.
 */
using UnityEngine;
using System.Collections;
using System;

public class S5CheckAllEventItem : EventItem
{
    public EventItem[] EventItems;

    public float NeedTime;

    public float time;

    public S5MirrorTouchEventItem Mirror;

    public GameObject MirrorObject;

    public S5LianziTouchEventItem Lianzi;

    public GameObject LianziObject;

    public GameObject[] Bloods;

    public MeshRenderer Ghost;

    public override void Complete()
    {
        base.Complete();
        // Written to PlayerPrefs without an explicit Save call here.
        PlayerPrefs.SetInt("MapIcon", 1);
        // The first Fade callback plays a step sound, shows the HUD map icon and loads chapter 6;
        // the second is empty.
        Singleton<GUIGroup>.Instance.Fade(() =>
            {
                GameManager.Sound.PlaySE(Sounds.se_step2);
                Singleton<GUIGroup>.Instance.HUD.MapIcon.gameObject.SetActive(true);
                EscapeGameController.Instance.GotoChapter(6);
            }, () =>
            {
            }
        );
    }

    private void LateUpdate()
    {
        if (!IsCompleted)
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
                // time is never reset, so an open panel only pauses the count instead of
                // restarting it.
                time += Time.deltaTime;
                if (NeedTime <= time)
                {
                    Chapter.IsLock = true;

                    // Runs before IsCompleted is set, so the mirror's OnTouch still toggles it
                    // closed instead of starting StartBlood.
                    if (Mirror.IsOn)
                    {
                        Mirror.OnTouch(MirrorObject);
                    }

                    // Touching the curtain when it is off turns it on, which also starts its moan
                    // loop and hides its ghost image.
                    if (!Lianzi.IsOn)
                    {
                        Lianzi.OnTouch(LianziObject);
                    }

                    // Set directly rather than through Complete, which stops this polling and
                    // tells the mirror to start the blood sequence on its next touch.
                    IsCompleted = true;

                    StartCoroutine(EffectCoroutine());
                }
            }
        }
    }

    /// <summary>
    /// Hides the HUD, fades the ghost in over 1 s, and unlocks the chapter after 2 s so the player
    /// can touch the mirror again.
    /// </summary>
    private IEnumerator EffectCoroutine() {
        Singleton<GUIGroup>.Instance.HUD.gameObject.SetActive(false);

        Ghost.SetColor(new Color(1, 1, 1, 0));
        Ghost.gameObject.SetActive(true);
        Ghost.ColorTo(new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), 1);

        GameManager.Sound.PlaySE(Sounds.se_kioku2);

        yield return new WaitForSeconds(2);

        Chapter.IsLock = false;
    }

    /// <summary>
    /// Runs on this object, started by the mirror. It locks the chapter, opens the curtain if it is
    /// closed, then reveals each entry of Bloods in order. Each entry waits a random 1 to 2 seconds
    /// before the next one, and Complete runs after the last.
    /// </summary>
    public IEnumerator StartBlood() {
        Chapter.IsLock = true;

        if (!Lianzi.IsOn)
        {
            Lianzi.OnTouch(LianziObject);
        }

        GameManager.Sound.PlaySE(Sounds.se_shock2);

        for (int i = 0; i < Bloods.Length; i++)
        {
            GameObject blood = Bloods[i];
            blood.SetActive(true);

            // The first three bloods use the blood sound, and the rest use footsteps.
            if (i < 3)
            {
                GameManager.Sound.PlaySE(Sounds.se_blad);
            }
            else
            {
                GameManager.Sound.PlaySE(Sounds.se_foot);
            }
            GameManager.Sound.Vibrate();
            // The first argument falls by 0.1 per step: i 0 gives 0.8, i 3 gives 0.5, and from i 8
            // on it is 0 or below.
            Singleton<EffectController>.Instance.ShowHeartEffect(0.8f - 0.1f * i, 1);
            iTween.ShakeRotation(Chapter.chapterCamera.gameObject, iTween.Hash(
                                    "amount", Vector3.forward * 2,
                                    "time", 0.3,
                                    "easetype", iTween.EaseType.linear
                                ));

            yield return new WaitForSeconds(UnityEngine.Random.Range(1f, 2f));
        }

        Complete();
    }
}
