/*
 * Same door behavior as the plain door event, plus a static Instance set in Initialize so other
 * code can reach the most recently initialized door; it stays null until then.
 */
using UnityEngine;


public class S1EnterDoorEventItemUnlock : TouchEventItem {

    public GameObject TouchObjectLink;

    public static S1EnterDoorEventItemUnlock Instance;

    public override void Initialize() {
        base.Initialize();
        Instance = this;
    }

    public override void OnTouch(GameObject gameObject) {
        base.OnTouch(gameObject);
    }

    public override void Complete() {
        base.Complete();
        GameManager.Sound.PlaySE(Sounds.se_ashioto);
        GUIGroup.Instance.Fade(() => {
            EscapeGameController.Instance.NextChapter();
        },() => {
        });
    }
}
