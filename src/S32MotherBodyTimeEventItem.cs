/*
 * This timed scare sequence runs only if NeedItem is held when the event starts. The coroutine
 * hides the HUD, locks the chapter and map, pans the camera and flickers the light. It then fades
 * the mother figure in and out, waits, and flashes the face with a shake and vibration. Finally it
 * breaks the light with an explosion effect, switches the linked light controller off and
 * completes. The map lock is released midway, after the figure fades out, but the chapter lock and
 * HUD return only at the very end.
 */
using UnityEngine;
using System.Collections;

public class S32MotherBodyTimeEventItem : TimeEventItem {
    public string NeedItem;
    public MeshRenderer Mother;
    public MeshRenderer Face;
    public Light light;
    public GameObject Bomb;
    public Transform LightPoint;
    public LightOnOffTouchEventItem lightController;

    public override void EventStart() {
        // Without the item, base.EventStart is skipped entirely, so this call has no effect.
        if(ItemController.Instance.Contains(NeedItem)) {
            base.EventStart();
        }
    }

    public override void Excute ()
    {
        // base.Excute is not called here; Complete is called at the end of the coroutine instead.
        StartCoroutine(ExcuteCoroutine());
    }

    IEnumerator ExcuteCoroutine() {
        Singleton<GUIGroup>.Instance.HUD.gameObject.SetActive(false);
        Chapter.IsLock = true;
        Chapter.Map.IsLock = true;
        iTween.MoveTo(Chapter.chapterCamera.gameObject, iTween.Hash(
            "position", new Vector3(-180f, 80f, -1000f),
            "islocal", true,
            "time", 1,
            "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(1f);
        // There are five flickers, each dark for up to 0.5 s and lit for up to 0.05 s, so this
        // phase lasts at most 2.75 s.
        for(int i=0;i<5;i++) {
            light.intensity = 0f;
            yield return new WaitForSeconds(Random.Range(0f, 0.5f));
            light.intensity = 1f;
            yield return new WaitForSeconds(Random.Range(0f, 0.05f));
        }
        light.intensity = 0.5f;
        GameManager.Sound.PlaySE(Sounds.se_shock2);
        GameManager.Sound.Vibrate();
        Mother.SetColor(new Color(1f, 1f, 1f, 0f));
        Mother.gameObject.SetActive(true);
        Mother.ColorTo(new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 1f), 1f);
        Singleton<EffectController>.Instance.ShowHeartEffect(0.5f, 10f);

        yield return new WaitForSeconds(3f);
        Mother.ColorTo(new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), 1f);
        yield return new WaitForSeconds(1f);
        Mother.gameObject.SetActive(false);
        // Only the map is unlocked here; the 7 s wait that follows runs with the chapter still
        // locked and the HUD hidden.
        Chapter.Map.IsLock = false;
        yield return new WaitForSeconds(7f);

        Face.SetColor(new Color(1f, 1f, 1f, 0f));
        Face.gameObject.SetActive(true);
        Face.ColorTo(new Color(1f, 1f, 1f, 0f), Color.white, 0.2f);
        iTween.ShakePosition(GameManager.Display.UICamera.gameObject, iTween.Hash("amount", new Vector3(20f, 20f, 0f), "time", 0.5));
        GameManager.Sound.PlaySE(Sounds.se_shock);
        GameManager.Sound.Vibrate();
        yield return new WaitForSeconds(2f);
        Singleton<EffectController>.Instance.ShowHeartEffect(0.5f, 10f);
        Face.ColorTo(Color.white, new Color(1f, 1f, 1f, 0f), 0.2f);
        yield return new WaitForSeconds(0.3f);
        // Intensity spikes to 10 for 0.3 s while the bomb effect spawns at LightPoint; the effect
        // is destroyed after 1 s.
        light.intensity = 10f;
        GameObject b = GameManager.Instantiate(Bomb);
        b.transform.parent = LightPoint;
        b.transform.localPosition = Vector3.zero;
        Destroy(b, 1f);
        iTween.ShakeRotation(Chapter.chapterCamera.gameObject, iTween.Hash("amount", Vector3.forward * 2f, "time", 0.5, "easetype", iTween.EaseType.linear));
        GameManager.Sound.PlaySE(Sounds.se_lightbrake);
        yield return new WaitForSeconds(0.3f);
        light.intensity = 0f;
        lightController.Off();
        Complete();
        // The chapter lock is released after Complete, so code run by Complete still sees the
        // chapter locked.
        Chapter.IsLock = false;
        Singleton<GUIGroup>.Instance.HUD.gameObject.SetActive(true);
    }
}
