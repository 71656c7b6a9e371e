/*
 * Completes once the chapter camera stays inside CheckRect for NeedTime seconds while FlashLight
 * is active; the face then rises, fades and Complete runs.
 */
using UnityEngine;
using System.Collections;

public class S22CheckFlashLight : EventItem {

    public Rect CheckRect;

    public float NeedTime;

    public float CurrentTime;

    public GameObject Face;

    public MeshFilter FaceMesh;

    public GameObject FlashLight;

    void LateUpdate () {
        if (!IsCompleted && !IsCompleting && FlashLight.activeInHierarchy) {
            var pos = Chapter.chapterCamera.gameObject.transform.position;
            // The rect's x and y act as lower bounds and its width and height as upper bounds;
            // leaving the area resets the timer.
            if (pos.y > CheckRect.y && CheckRect.height > pos.y && pos.x > CheckRect.x && pos.x < CheckRect.width) {

                CurrentTime += Time.deltaTime;
            } else {
                CurrentTime = 0;
            }
            if (CurrentTime >= NeedTime) {
                // Setting IsCompleting stops LateUpdate from starting the coroutine again.
                IsCompleting = true;
                StartCoroutine(StartEffect());
            }
        }
    }

    public IEnumerator StartEffect() {
        GameManager.Sound.PlaySE(Sounds.se_kioku2);
        PlayerPrefs.SetInt(CompletedKey, 1);
        PlayerPrefs.Save();
        iTween.MoveTo(Face, iTween.Hash("y",100,"time",2,"islocal",true,"easetype",iTween.EaseType.linear));
        yield return new WaitForSeconds(2);
        FaceMesh.ColorTo(new Color(1, 1, 1, 0), 2);
        // Cleared before Complete so that the one-shot check in the base does not return early.
        IsCompleting = false;
        Complete();
    }
    
}
