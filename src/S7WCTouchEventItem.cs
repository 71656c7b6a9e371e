/*
 * A toilet that plays a sound when touched and ignores touches while the sound plays. The third
 * accepted touch completes it, which swaps the black text and reveals an item. Every frame, the
 * face is shown and, after completion, the item too, but only while "item_flashlight2" is equipped
 * and the light is active.
 */
using UnityEngine;

public class S7WCTouchEventItem : TouchEventItem
{
    public GameObject Bomb;

    public Transform Head;

    public bool playing;

    public float playTime;

    public GameObject TextBlack;

    public GameObject TextBlackRun;

    public GameObject Item;

    public GameObject LightObject;

    public GameObject Face;

    public float SoundTime = 4f;

    public override void Initialize()
    {
        base.Initialize();
        
        this.TextBlack.SetActive(!this.IsCompleted);

        this.TextBlackRun.SetActive(this.IsCompleted);

        this.Item.SetActive(this.IsCompleted);
    }

    public override void OnTouch(GameObject gameObject)
    {
        // Touches are ignored while the sound plays. With the default 4 s, touches at 0 s, 2 s and
        // 5 s count twice.
        if (!this.playing)
        {
            GameManager.Sound.PlaySE(Sounds.se_toiret);

            this.playTime = 0;

            this.playing = true;

            this.CurrentCount++;

            if (this.CurrentCount >= 3)
            {
                this.IsCompleted = true;
                
                this.TextBlack.SetActive(!this.IsCompleted);

                this.TextBlackRun.SetActive(this.IsCompleted);

                this.Item.SetActive(this.IsCompleted);
            }
        }
    }

    private void Update()
    {
        if (this.playing)
        {
            this.playTime += Time.deltaTime;

            if (this.playTime > this.SoundTime)
            {
                this.playTime = 0;

                this.playing = false;
            }
        }

        if (this.IsCompleted)
        {
            // This runs every frame, so it overrides the item visibility set in OnTouch after the
            // first frame.
            this.Item.SetActive("item_flashlight2" == ItemController.Instance.CurrentItem && this.LightObject.activeInHierarchy);
        }

        this.Face.SetActive("item_flashlight2" == ItemController.Instance.CurrentItem && this.LightObject.activeInHierarchy);
    }
}
