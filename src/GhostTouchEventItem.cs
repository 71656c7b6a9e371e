/*
 * A ghost that fades in with a looping sound when its event starts and becomes completable only
 * after the fade. EventStart fades the mesh and volume in over one second; OnShowCompleted then
 * sets IsCompleting and enables the collider, and Complete needs that flag before it fades
 * everything out.
 */
using System;
using UnityEngine;

public class GhostTouchEventItem : TouchEventItem {
    public MeshRenderer Ghost;

    public GameObject ColliderObject;

    public AudioSource audioSource;

    public override void EventStart() {
        base.EventStart();

        // With sound effects disabled the AudioSource is turned off, but the volume tween still
        // runs.
        if (!GameManager.Sound.IsSEEnabled) {
            audioSource.enabled = false;
        }
        audioSource.loop = true;
        Ghost.SetColor(new Color(1,1,1,0));
        Ghost.gameObject.SetActive(true);
        Ghost.ColorTo(new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), 1f);
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "easetype", iTween.EaseType.linear, "onupdate", "OnupdateValue", "oncomplete", "OnShowCompleted", "time", 1));
    }

    void OnShowCompleted() {
        IsCompleting = true;
        ColliderObject.SetActive(true);
    }

    void OnupdateValue(float v) {
        audioSource.volume = v;
    } 

    public override void Complete() {
        // IsCompleting is set by OnShowCompleted, so completion attempts during the fade-in do
        // nothing.
        if (IsCompleting) {
            base.Complete();
            Ghost.ColorTo(new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), 1f);
            if (!String.IsNullOrEmpty(UnlockAchivement)) {
                AchivementController.Instance.Unlock(UnlockAchivement);
            }
            if (!String.IsNullOrEmpty(CompletedKey)) {
                PlayerPrefs.SetInt(CompletedKey, 1);
                PlayerPrefs.Save();
            }
            ColliderObject.SetActive(false);
            iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0, "easetype", iTween.EaseType.linear, "onupdate", "OnupdateValue", "oncomplete", "OnHideCompleted", "time", 1));
        }
    }

    void OnHideCompleted() {
        Ghost.gameObject.SetActive(false);
    }
}
