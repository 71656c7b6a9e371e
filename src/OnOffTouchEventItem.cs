/*
 * Toggles two object groups, showing On while on and Off while off, and persists the state under
 * SaveKey plus "IsOn". Awake restores both groups; each touch flips the state, plays the matching
 * sound and saves. Touching does not call Complete here.
 */
using UnityEngine;

public class OnOffTouchEventItem : TouchEventItem {

    public GameObject[] Off;

    public GameObject[] On;

    public bool IsOn;

    public float OffIntensity;

    public float OnIntensity = 1;

    public string OnSound;

    public string OffSound;

    void Awake() {
        // A saved state wins; otherwise the inspector value of IsOn is kept.
        IsOn = this.GetData<bool>(SaveKey + "IsOn", IsOn);
        foreach (GameObject off in Off) {
            off.SetActive(!IsOn);
        }

        foreach (GameObject on in On) {
            on.SetActive(IsOn);
        }
    }

    public override void OnTouch(GameObject gameObject) {
        GameManager.Sound.PlaySE(TouchSound);
        if (IsOn) {
            IsOn = false;
            foreach (GameObject off in Off) {
                off.SetActive(!IsOn);
            }

            foreach (GameObject on in On) {
                on.SetActive(IsOn);
            }
            GameManager.Sound.PlaySE(OffSound);
        } else {
            IsOn = true;
            foreach (GameObject off in Off) {
                off.SetActive(!IsOn);
            }

            foreach (GameObject on in On) {
                on.SetActive(IsOn);
            }
            GameManager.Sound.PlaySE(OnSound);
        }
        SetData(SaveKey + "IsOn", IsOn);
        SaveData();
    }
}
