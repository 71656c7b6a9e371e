/*
 * This completes once the camera stays inside CheckRect for NeedTime continuous seconds while the
 * flashlight object is active. A fly then grows and moves toward the camera over 1 s. iTween's
 * completion callback replaces the fly with a crack effect, vibrates, completes the item and
 * unlocks an achievement. The completed key is written to PlayerPrefs as soon as the effect
 * starts, before the animation ends.
 */
using UnityEngine;

public class S42CheckFlashLight : EventItem {
	public Rect CheckRect;
    public float NeedTime;
    public float CurrentTime;
    public GameObject FlashLight;

    public FlyCome FlyPrefab;
    public GameObject FlyHibi;

    void LateUpdate() {
        if(!IsCompleted && !IsCompleting && FlashLight.activeInHierarchy) {
            Vector3 pos = Chapter.chapterCamera.gameObject.transform.position;
            // Width and height are compared directly as the right and top bounds rather than added
            // to x and y; leaving the area resets the timer to zero.
            if(pos.y > CheckRect.y && CheckRect.height > pos.y && pos.x > CheckRect.x && pos.x < CheckRect.width) {
                CurrentTime += Time.deltaTime;
            } else {
                CurrentTime = 0f;
            }
            if(CurrentTime >= NeedTime) {
                // Setting IsCompleting stops LateUpdate from starting a second effect while the
                // fly is in flight.
                IsCompleting = true;
                StartEffect();
            }
        }
    }

    public void StartEffect() {
        PlayerPrefs.SetInt(CompletedKey, 1);
        PlayerPrefs.Save();
        FlyCome f = GameManager.Instantiate(FlyPrefab);
        f.transform.parent = transform;
        f.transform.localPosition = new Vector3(0f, 0f, -100f);
        GameManager.Sound.PlaySE(Sounds.se_voice_gyaaaa);
        iTween.ScaleTo(f.gameObject, iTween.Hash("scale", Vector3.one * 3f, "easetype", iTween.EaseType.linear, "time", 1));
        // When the move finishes, iTween calls oncompleteplay by name on this object, passing the
        // fly instance.
        iTween.MoveTo(f.gameObject, iTween.Hash("position", Chapter.chapterCamera.transform.position + Vector3.forward * 10f, "easetype", iTween.EaseType.linear, "time", 1, "oncomplete", "oncompleteplay", "oncompletetarget", gameObject, "oncompleteparams", f));
        PlayerPrefs.SetInt(CompletedKey, 1);
        PlayerPrefs.Save();
    }

    void oncompleteplay(FlyCome f) {
        Destroy(f.gameObject);
        GameObject hibi = GameManager.Instantiate(FlyHibi);
        hibi.transform.position = Vector3.back * 700f;
        GameManager.Sound.PlaySE(Sounds.se_hibi);
        GameManager.Sound.Vibrate();
        // IsCompleting is cleared before Complete runs, and IsCompleted then keeps LateUpdate
        // idle.
        IsCompleting = false;
        Complete();
        Singleton<AchivementController>.Instance.Unlock("ACHIEVEMENT_ID_S42_FLY");
    }
}
