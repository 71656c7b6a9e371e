/*
 * Counts touches on a flower: touches one to four each shake it, and the fifth plays its Animation
 * and completes the item one second later. The Shake flag, cleared by the tween's callback, and
 * the animation's playing state both block touches until the current motion ends.
 */
using System.Collections;
using UnityEngine;

public class S4FlowerTouchEventItem : TouchEventItem
{
    public Animation Flower;

    public bool Shake;

    private IEnumerator CompleteCoroutine()
    {
        yield return new WaitForSeconds(1);
        // Cleared just before Complete runs.
        IsCompleting = false;
        Complete();
    }

    public override void OnTouch(GameObject gameObject)
    {
        // Touches are ignored while a shake or the flower animation is still running, so quick
        // taps are not counted.
        if (!IsCompleting && !Flower.isPlaying && !Shake)
        {
            CurrentCount++;
            if (CurrentCount < 5)
            {
                Shake = true;
                // OnShakeComplete is called on this object once the 0.3 s shake ends, which clears
                // Shake and allows the next touch.
                Hashtable ht = iTween.Hash(
                                   "amount", new Vector3(2, 2, 0),
                                   "time", 0.3,
                                   "oncomplete", "OnShakeComplete",
                                   "oncompletetarget", this.gameObject);
                iTween.ShakePosition(Flower.gameObject, ht);
            }
            else if (CurrentCount == 5)
            {
                Flower.Play();
                IsCompleting = true;
                StartCoroutine(CompleteCoroutine());
            }
        }
    }

    private void OnShakeComplete()
    {
        Shake = false;
    }
}
