/*
 * When its timed trigger fires, this shows the face at full opacity, shakes the UI camera, plays a
 * shock sound and vibrates. After two seconds it shows the heart effect, starts a 0.2 s fade-out
 * and completes at once, without waiting for the fade.
 */
using UnityEngine;
using System.Collections;

public class S2MotherFace : TimeEventItem {
    public MeshRenderer Face;

    public override void Excute ()
    {
        base.Excute ();
        StartCoroutine(ExcuteCoroutine());
    }

    public IEnumerator ExcuteCoroutine() {
        Face.SetColor(new Color(1f, 1f, 1f, 1f));
        Face.gameObject.SetActive(true);
        iTween.ShakePosition(GameManager.Display.UICamera.gameObject, iTween.Hash("amount", new Vector3(20f, 20f, 0f), "time", 0.5));
        GameManager.Sound.PlaySE(Sounds.se_shock);
        GameManager.Sound.Vibrate();
        yield return new WaitForSeconds(2f);
        Singleton<EffectController>.Instance.ShowHeartEffect(0.5f, 10f);
        Face.ColorTo(Color.white, new Color(1f, 1f, 1f, 0f), 0.2f);
        Complete();
    }
}
