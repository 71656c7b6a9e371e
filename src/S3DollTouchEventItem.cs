/*
 * This is a doll that cries when touched and explodes on the sixth counted touch. While a cry
 * plays, tracked in Update by playTime against SoundTime, touches are ignored entirely and are not
 * counted.
 */
using UnityEngine;

public class S3DollTouchEventItem : TouchEventItem
{
    public GameObject Bomb;
    public Transform Head;
    public bool playing;
    public float playTime;
    public float SoundTime = 4f;

    #region implemented abstract members of TouchEventItem

    public override void OnTouch (GameObject gameObject)
    {
        if(!playing) {
            // The count increases even after completion, as long as no cry is playing.
            CurrentCount++;
            if(!IsCompleted) {
                // Touch 5 neither plays a cry nor sets playing, so it only shakes the doll, and
                // touch 6 can follow immediately.
                if(CurrentCount < 5) {
                    // Volume drops by a tenth per touch: touch 1 plays at 0.9 and touch 4 at 0.6.
                    GameManager.Sound.PlaySE(Sounds.se_voice_baby, 1f - CurrentCount / 10f);
                    playTime = 0f;
                    playing = true;
                }
                // On the sixth touch, this spawns the bomb effect under Head, removes it after 1
                // s, completes the item, shakes the camera and shows the heart effect.
                if(CurrentCount > 5) {
                    GameManager.Sound.PlaySE(Sounds.se_bomb);
                    GameObject b = GameManager.Instantiate(Bomb);
                    b.transform.parent = Head;
                    b.transform.localPosition = Vector3.zero;
                    Destroy(b, 1f);
                    Complete();
                    iTween.ShakeRotation(Chapter.chapterCamera.gameObject, iTween.Hash("amount", Vector3.forward * 2f, "time", 0.5, "easetype", iTween.EaseType.linear));
                    Singleton<EffectController>.Instance.ShowHeartEffect(0.8f, 5f);
                } else {
                    iTween.ShakePosition(base.gameObject, iTween.Hash("amount", new Vector3(2f, 2f, 0f), "time", 0.5f));
                }
            }
            // This is checked again after Complete, so the exploding touch already shows
            // CompleteText, and later touches show only that text.
            if(!IsCompleted) {
                Singleton<GUIGroup>.Instance.Text.Show(TouchText);
            } else {
                Singleton<GUIGroup>.Instance.Text.Show(CompleteText);
            }
        }
    }

	// Update is called once per frame
	void Update () {
        if(playing) {
            playTime += Time.deltaTime;
            // A cry blocks touches for SoundTime seconds, 4 by default, regardless of the clip's
            // actual length.
            if(playTime > SoundTime) {
                playTime = 0f;
                playing = false;
            }
        }
	}

    #endregion
}
