/*
 * On the first Excute, flashes a face in front of the player with a scream, a UI camera shake, a
 * shock sound and vibration. It then shows the heart effect, fades the face out and completes the
 * item. Once completed, Excute does nothing.
 */
using System.Collections;
using UnityEngine;

public class S52MotherTimeEventItem : TimeEventItem
{
    public MeshFilter Face;

    public override void Excute()
    {
        if (!IsCompleted)
        {
            GameManager.Sound.PlaySE(Sounds.se_voice_gyaaaa);
            StartCoroutine(ExcuteCoroutine());
        }
    }

    public IEnumerator ExcuteCoroutine()
    {
        // The face is set transparent before activation so it does not appear at full opacity for
        // a frame before the fade starts.
        Face.SetColor(new Color(1, 1, 1, 0));
        Face.gameObject.SetActive(true);
        Face.ColorTo(new Color(1, 1, 1, 0), Color.white, 0.2f);

        iTween.ShakePosition(GameManager.Display.UICamera.gameObject, iTween.Hash(
                                "amount", new Vector3(20, 20, 0),
                                "time", 0.5));

        GameManager.Sound.PlaySE(Sounds.se_shock);
        GameManager.Sound.Vibrate();

        yield return new WaitForSeconds(2);

        // The heart effect starts 2 s after the face appears; the face then fades over 0.2 s and
        // is hidden before Complete.
        Singleton<EffectController>.Instance.ShowHeartEffect(0.5f, 10);

        Face.ColorTo(Color.white, new Color(1, 1, 1, 0), 0.2f);
        yield return new WaitForSeconds(0.2f);
        Face.gameObject.SetActive(false);
        Complete();
    }
}
