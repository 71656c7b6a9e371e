/*
 * Completion plays a bomb at the bird, shakes the chapter camera and shows hearts.
 */
using UnityEngine;

public class S1BirdBombTouchEventItem : TouchEventItem {

    public GameObject BombPrefab;

    public Transform Bird;

    public override void Complete() {
        base.Complete();
        GameManager.Sound.PlaySE(Sounds.se_bomb);
        var bomb = GameManager.Instantiate(BombPrefab);
        // Zeroing under Bird places the bomb at the bird; reparenting keeps that world position,
        // and the bomb is destroyed after one second.
        bomb.transform.parent = Bird;
        bomb.transform.localPosition = Vector3.zero;
        bomb.transform.parent =transform;
        Destroy(bomb, 1);
        
        iTween.ShakeRotation(Chapter.chapterCamera.gameObject, iTween.Hash("amount", Vector3.forward * 2, "time", 0.5, "easetype", iTween.EaseType.linear));
        EffectController.Instance.ShowHeartEffect(0.8f, 5);
    }
}
