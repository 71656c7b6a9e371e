/*
 * This completes the item and moves to the next chapter behind a fade, but only when CheckItem is
 * empty or held; otherwise Complete does nothing.
 */
using UnityEngine;

public class S2EnterFloorEventItem : TouchEventItem {
    public string CheckItem;

    public override void Complete() {
        if(string.IsNullOrEmpty(CheckItem) || ItemController.Instance.Contains(CheckItem)) {
            base.Complete();
            Singleton<GUIGroup>.Instance.Fade(delegate {
                EscapeGameController.Instance.NextChapter();
            }, delegate {
            });
        }
    }
}
