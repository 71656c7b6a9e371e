/*
 * A switch that toggles a light between two intensities and persists the on state under SaveKey
 * plus "IsOn". Awake restores it, OnTouch flips and saves it, and switching on triggers Complete
 * through OnChange. LightCollider is active only while the light is off.
 */
using System;
using UnityEngine;
using System.Collections;

public class LightOnOffTouchEventItem : TouchEventItem {

    public LightController lightController;

    public GameObject LightCollider;

    public GameObject LightObject;

    public bool IsOn;

    public float OffIntensity;

    public float OnIntensity = 1;

    public GameObject LightSwitch;

    void Awake() {
        // The inspector value of IsOn is the default when nothing is saved.
        IsOn = this.GetData<bool>(SaveKey + "IsOn", IsOn);
        LightCollider.SetActive(!IsOn);
        if (LightObject != null) {
            LightObject.SetActive(IsOn);
        }
    }

    public override void OnTouch(GameObject gameObject) {
        GameManager.Sound.PlaySE(TouchSound);
        if (IsOn) {
            IsOn = false;
            lightController.SetIntensity(OffIntensity);
            LightCollider.SetActive(true);
            if (LightObject != null) {
                LightObject.SetActive(false);
            }
        } else {
            IsOn = true;
            lightController.SetIntensity(OnIntensity);
            LightCollider.SetActive(false);
            if (LightObject != null) {
                LightObject.SetActive(true);
            }
            // Range(0, 100) returns 0 to 99, so values 0 to 4 give about a 5% chance of the hand
            // effect on each switch-on.
            if(UnityEngine.Random.Range(0, 100) < 5) {
            	EffectController.Instance.ShowHandEffect();
            }
        }
        SetData(SaveKey + "IsOn", IsOn);
        SaveData();
        OnChange(IsOn);
    }

    public virtual void OnChange(bool ison) {
        if (ison) {
            Complete();
        }
    }

    /// <summary>
    /// Goes through OnTouch, so switching off also plays the touch sound and saves the new state.
    /// </summary>
    public void Off() {
        if (IsOn) {
            OnTouch(LightSwitch);
        }
    }
    public IEnumerator OnLight() {
        for (int i = 0; i < 5; i++) {
            lightController.light.intensity = OffIntensity;
            yield return new WaitForSeconds(0.05f);
            lightController.light.intensity = OnIntensity;
            yield return new WaitForSeconds(0.05f);
        }
    }
}
