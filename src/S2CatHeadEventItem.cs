/*
 * Touch event that plays the cat step sound and the HeadDown animation and deactivates the chapter
 * audio object. Two seconds later it shows the heart effect. After the content completes, it waits
 * another two seconds and shows the text_s2_girlvoice line through Invoke, which finds ShowText by
 * name.
 */
using UnityEngine;
using System.Collections;

public class S2CatHeadEventItem : TouchEventItem
{
    public Animator CatHead;

    public override void EventStart()
    {
        base.EventStart();

        GameManager.Sound.PlaySE(Sounds.se_catstep);
        CatHead.Play("HeadDown");

        Chapter.Audio.gameObject.SetActive(false);

        StartCoroutine(PlaySounds());
    }

    private IEnumerator PlaySounds()
    {
        yield return new WaitForSeconds(2);
        Singleton<EffectController>.Instance.ShowHeartEffect(0.7f, 5f);
    }

    public override void CompletedByContent()
    {
        base.CompletedByContent();
        Invoke("ShowText", 2);
    }

    public void ShowText()
    {
        Singleton<GUIGroup>.Instance.Text.Show(Strings.text_s2_girlvoice);
    }
}
