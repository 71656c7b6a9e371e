/*
 * Once touched, completes and, inside a screen fade, jumps to chapter Index; repeats while
 * completing are ignored.
 */
using UnityEngine;
using System;

public class GotoChapterEventItem : TouchEventItem {

    public int Index;

    public override void Complete() {
        if(IsCompleting) return;
        base.Complete();
        GUIGroup.Instance.Fade(() => {
            EscapeGameController.Instance.GotoChapter(Index);
        },() => {
        });
    }
}
