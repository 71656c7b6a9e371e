/*
 * Completion plays the se_ashioto sound, then advances to the next chapter during a screen fade.
 */
using UnityEngine;

public class S1EnterDoorEventItem : TouchEventItem {

    public override void Complete() {
        base.Complete();
        GameManager.Sound.PlaySE(Sounds.se_ashioto);
        GUIGroup.Instance.Fade(() => {
            EscapeGameController.Instance.NextChapter();
        },() => {
        });
    }
}
