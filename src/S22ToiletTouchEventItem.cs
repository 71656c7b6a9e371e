/*
 * When touched, this lets the player through only if either flashlight item is held. It plays the
 * door sound, then, inside a screen fade, clears the selected item, resets the bag icon, saves the
 * items and jumps to chapter 11. If neither flashlight is held, it shows a text instead.
 */
using UnityEngine;

public class S22ToiletTouchEventItem : TouchEventItem
{
    public S22CheckFlashLight checkFlashLight;

    #region implemented abstract members of TouchEventItem

    public override void OnTouch(GameObject gameObject)
    {
        if (ItemController.Instance.Contains("item_flashlight") || ItemController.Instance.Contains("item_flashlight2"))
        {
            GameManager.Sound.PlaySE(Sounds.se_toiret_door);
            Singleton<GUIGroup>.Instance.Fade(delegate
            {
                ItemController.Instance.CurrentItem = string.Empty;
                Singleton<GUIGroup>.Instance.HUD.BagIcon.SetSprite("btn_item");
                ItemController.Instance.Save(true);
                EscapeGameController.Instance.GotoChapter(11);
            }, delegate
            {
            });
        }
        else
        {
            Singleton<GUIGroup>.Instance.Text.Show("text_common_black");
        }
    }

    #endregion
}
