/*
 * Completes on the first touch after fading the water to transparent over 3 seconds with a bath
 * water sound.
 */
using System.Collections;
using UnityEngine;

public class S5BlackTouchEventItem : TouchEventItem
{
    public MeshRenderer Water;

    public override void OnTouch(GameObject gameObject)
    {
        // IsCompleting is never cleared here, so later touches are ignored.
        if (!IsCompleting)
        {
            IsCompleting = true;
            StartCoroutine(CompleteCoroutine());
        }
    }

    private IEnumerator CompleteCoroutine()
    {
        Water.ColorTo(new Color(1, 1, 1, 0), 3);
        GameManager.Sound.PlaySE(Sounds.se_bathwater);
        yield return new WaitForSeconds(3);
        Complete();
    }
}
