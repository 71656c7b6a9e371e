/*
 * On completion, this shows Message3 if the blue light item is held or the blue light event is
 * complete, and otherwise Message2.
 */
using UnityEngine;

public class S32MotherTouchEventItem : TouchEventItem {
    public EscapeInformation Message2;
    public EscapeInformation Message3;
    public S32BlueLightTouchEventItem Blue;

    public override void Complete ()
    {
        Content = Message2;
        if(ItemController.Instance.Contains("item_bluelight") || Blue.IsCompleted) {
            Content = Message3;
        }
        base.Complete ();
    }
}
