/*
 * Adds a one-in-ten chance per touch that a fly springs at the camera. The fly is spawned as a
 * child of this item, grown and moved toward the camera over one second. Then oncompleteplay swaps
 * it for a crack object with sound and vibration. The event is recorded in PlayerPrefs and unlocks
 * an achievement.
 */
using System.Collections;
using UnityEngine;

public class S4FlyTouchEventItem : TouchEventItem
{
    public FlyCome FlyPrefab;

    public GameObject FlyHibi;

    public AudioSource Audio;

    public GameObject Hae;

    /// <summary>
    /// Once true, no further fly can appear from this component.
    /// </summary>
    public bool Outed;

    public override void OnTouch(GameObject gameObject)
    {
        base.OnTouch(gameObject);
        // Random.Range with int arguments excludes the upper bound, so the values are 0 to 9 and
        // the chance is 1 in 10.
        if (!Outed && Random.Range(0, 10) == 0)
        {
            Outed = true;
            FlyCome fly = GameManager.Instantiate<FlyCome>(FlyPrefab);
            Hae.SetActive(false);
            fly.transform.parent = this.transform;
            // Integer ranges give x and y from -50 to 49 in local space; z is fixed at -100.
            fly.transform.localPosition = new Vector3(
                Random.Range(-50, 50),
                Random.Range(-50, 50),
                -100
            );

            Audio.Stop();

            GameManager.Sound.PlaySE(Sounds.se_flyattack);

            Hashtable ht = iTween.Hash(
                               "scale", Vector3.one * 3,
                               "easetype", iTween.EaseType.linear,
                               "time", 1);
            iTween.ScaleTo(fly.gameObject, ht);

            // Both tweens take 1 s and are linear, so the fly reaches full 3x scale as it arrives
            // 10 units along world forward from the chapter camera. The fly itself is passed on to
            // the completion callback.
            ht = iTween.Hash(
                     "position", Chapter.chapterCamera.transform.position + Vector3.forward * 10,
                     "easetype", iTween.EaseType.linear,
                     "time", 1,
                     "oncomplete", "oncompleteplay",
                     "oncompletetarget", this.gameObject,
                     "oncompleteparams", fly);
            iTween.MoveTo(fly.gameObject, ht);

            // Saved immediately so the flag survives even if the game quits during the animation.
            PlayerPrefs.SetInt("CK4Fly", 1);
            PlayerPrefs.Save();

            Singleton<AchivementController>.Instance.Unlock("YOUR_ACHIEVEMENT_ID_FLY");
        }
    }

    private void oncompleteplay(FlyCome f)
    {
        Destroy(f.gameObject);

        // The crack is placed in world space at z -700, not under this item.
        GameObject hibi = GameManager.Instantiate(FlyHibi);
        hibi.transform.position = Vector3.back * 700;

        GameManager.Sound.PlaySE(Sounds.se_hibi);
        GameManager.Sound.Vibrate();
    }
}
