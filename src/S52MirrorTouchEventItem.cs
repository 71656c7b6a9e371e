/*
 * Needs the player to hit a mirror NeedCount times while holding NeedItem. Every hit plays a glass
 * sound. Hits before the last also shake the mirror. The last hit starts ExcuteCoroutine, which
 * tilts, drops and fades the mirror before completing. A hit with any other item only shows a hint
 * text.
 */
using System.Collections;
using UnityEngine;

public class S52MirrorTouchEventItem : TouchEventItem
{
    public int NeedCount;

    public int CurrentTouchCount;

    public MeshRenderer Mirror;

    /// <summary>
    /// Timeline after the final hit: 0.5 s wait, a 15 degree z rotation over 0.3 s, 1 s wait, a 20
    /// unit drop over 0.2 s, 0.3 s wait, then a 0.5 s fade. Complete runs about 2.3 s after the
    /// hit.
    /// </summary>
    IEnumerator ExcuteCoroutine()
    {
        yield return new WaitForSeconds(0.5f);
        iTween.RotateAdd(Mirror.gameObject, iTween.Hash(
                            "z", 15,
                            "time", 0.3,
                            "easetype", iTween.EaseType.linear
                        ));
        yield return new WaitForSeconds(1);
        iTween.MoveAdd(Mirror.gameObject, iTween.Hash(
                            "y", -20,
                            "time", 0.2,
                            "easetype", iTween.EaseType.linear
                        ));
        yield return new WaitForSeconds(0.3f);
        Mirror.ColorTo(new Color(1, 1, 1, 0), 0.5f);
        yield return new WaitForSeconds(0.5f);
        Complete();
    }

    public override void OnTouch(GameObject gameObject)
    {
        if (!IsCompleting)
        {
            if (ItemController.Instance.CurrentItem == NeedItem)
            {
                CurrentTouchCount++;
                // With NeedCount 3, hits one and two shake, and the third skips the shake and
                // starts the breaking sequence.
                if (CurrentTouchCount < NeedCount)
                {
                    iTween.ShakeRotation(Mirror.gameObject, iTween.Hash(
                                            "amount", Vector3.forward * 2,
                                            "time", 0.3,
                                            "easetype", iTween.EaseType.linear
                                        ));
                }

                GameManager.Sound.PlaySE(Sounds.se_glass_attack);

                // Uses equality and sets IsCompleting, so the sequence starts once and later
                // touches do nothing.
                if (CurrentTouchCount == NeedCount)
                {
                    IsCompleting = true;
                    StartCoroutine(ExcuteCoroutine());
                }
            }
            else
            {
                Singleton<GUIGroup>.Instance.Text.Show(Strings.text_s5_mirror);
            }
        }
    }
}
