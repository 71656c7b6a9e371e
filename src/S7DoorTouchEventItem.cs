/*
 * A door that needs an equipped item. If the item matches, the door opens and the item is used up.
 * Otherwise the door opens its small puzzle game. Once open, touching it marks the toilet as done
 * and fades to chapter 6.
 */
using UnityEngine;

public class S7DoorTouchEventItem : TouchEventItem
{
    public GameObject CompletePicture;

    public GameObject CompletePicture2;

    public string CheckItem;

    public override void Initialize()
    {
        base.Initialize();

        // A saved "S7DoorUnlock" flag shows the second picture and counts the door as complete.
        // Otherwise the first picture follows IsCompleted.
        if (PlayerPrefs.GetInt("S7DoorUnlock", 0) == 1)
        {
            this.CompletePicture2.SetActive(true);

            this.IsCompleted = true;
        }
        else
        {
            this.CompletePicture2.SetActive(false);

            this.CompletePicture.SetActive(this.IsCompleted);
        }
    }

    public override void OnTouch(GameObject gameObject)
    {
        if (!this.IsCompleted)
        {
            if (this.CheckItem == ItemController.Instance.CurrentItem)
            {
                // An empty CheckItem matches an empty equipped item. In that case the door opens
                // without using any item.
                if (!string.IsNullOrEmpty(this.CheckItem))
                {
                    this.CheckItem = null;

                    ItemController.Instance.UseItem();
                }

                GameManager.Sound.PlaySE(Sounds.se_post_open);

                this.IsCompleted = true;

                this.CompletePicture.SetActive(this.IsCompleted);

                // Completion is saved under SaveKey + "IsCompleted", so it is restored by later
                // loads.
                this.SetData(this.SaveKey + "IsCompleted", true);

                this.Save();
            }
            else
            {
                EscapeSmallGame escape = this.Content as EscapeSmallGame;
                if (escape != null)
                {
                    escape.Owner = this;

                    EscapeGameController.Instance.CallGamePanel(escape);
                }
            }
        }
        else
        {
            PlayerPrefs.SetInt("ToiletCompleted", 1);

            PlayerPrefs.Save();

            GameManager.Sound.PlaySE(Sounds.se_toiret_door);

            // The chapter changes in the first fade callback, after the HUD flag is set.
            Singleton<GUIGroup>.Instance.Fade(delegate
            {
                Singleton<GUIGroup>.Instance.HUD.toileteCompleted = true;

                EscapeGameController.Instance.GotoChapter(6);
            }, delegate
            {
            });
        }
    }
}
