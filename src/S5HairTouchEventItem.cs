/*
 * Lets the player clear hair from a drain while holding NeedItem. The hair fades out over one
 * second, then is hidden and the held item is consumed before completing. Touching without the
 * item shows a drain hint text.
 */
using System.Collections;
using UnityEngine;

public class S5HairTouchEventItem : TouchEventItem
{
    public MeshRenderer Hair;

    public override void OnTouch(GameObject gameObject)
    {
        if (ItemController.Instance.CurrentItem == NeedItem)
        {
            // IsCompleting keeps a second touch during the fade from starting another coroutine.
            if (!IsCompleting)
            {
                IsCompleting = true;
                StartCoroutine(Completeing());
            }
        }
        else
        {
            if (!IsCompleting)
            {
                Singleton<GUIGroup>.Instance.Text.Show(Strings.text_s5_drain);
            }
        }
    }

    private IEnumerator Completeing()
    {
        Hair.ColorTo(new Color(1, 1, 1, 0), 1);
        GameManager.Sound.PlaySE(CompletedSound);

        yield return new WaitForSeconds(1);
        Hair.gameObject.SetActive(false);
        // Uses the item only after the fade, once the hair is hidden.
        ItemController.Instance.UseItem();
        // Cleared before completion is reported through OnClear.
        IsCompleting = false;
        OnClear();
    }

    private void OnClear()
    {
        base.Complete();
    }
}
