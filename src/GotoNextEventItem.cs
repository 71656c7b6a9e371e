/*
 * On completion, fades the screen and advances to the next chapter, ignoring repeat completions.
 */
using UnityEngine;

public class GotoNextEventItem : TouchEventItem {

	public override void Complete() {
        if(IsCompleting) return;
		base.Complete();
        GUIGroup.Instance.Fade(() => {
            EscapeGameController.Instance.NextChapter();
        },() => {
        });
	}
}
