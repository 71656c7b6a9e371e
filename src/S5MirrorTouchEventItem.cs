/*
 * Toggles a mirror cabinet between open and closed, with the state saved under SaveKey plus "IsOn"
 * and restored in Awake. Once the S5CheckAllEventItem it refers to is completed, a touch no longer
 * toggles anything. Instead it starts that item's StartBlood sequence on that item's own object.
 */
using UnityEngine;

public class S5MirrorTouchEventItem : TouchEventItem
{
    public GameObject[] Open;

    public GameObject[] Close;

    public bool IsOn;

    public S5CheckAllEventItem CheckALL;

    private void Awake()
    {
        // The field's serialized value is the default when nothing is saved yet.
        IsOn = this.GetData<bool>(SaveKey + "IsOn", IsOn);
        foreach (GameObject go in Open)
        {
            go.SetActive(IsOn);
        }
        foreach (GameObject go in Close)
        {
            go.SetActive(!IsOn);
        }
    }

    public override void OnTouch(GameObject gameObject)
    {
        if (CheckALL.IsCompleted)
        {
            // The coroutine runs on CheckALL, so it belongs to that object rather than to the
            // mirror.
            CheckALL.StartCoroutine(CheckALL.StartBlood());
            return;
        }

        // TouchSound plays on every toggle, and the close or open sound plays on top of it.
        GameManager.Sound.PlaySE(TouchSound);
        if (IsOn)
        {
            IsOn = false;
            foreach (GameObject go in Open)
            {
                go.SetActive(IsOn);
            }
            foreach (GameObject go in Close)
            {
                go.SetActive(!IsOn);
            }

            GameManager.Sound.PlaySE(Sounds.se_tobiraclose);
        }
        else
        {
            IsOn = true;
            foreach (GameObject go in Open)
            {
                go.SetActive(IsOn);
            }
            foreach (GameObject go in Close)
            {
                go.SetActive(!IsOn);
            }

            GameManager.Sound.PlaySE(Sounds.se_post_open);
        }

        // The new state is written after every toggle.
        this.SetData(SaveKey + "IsOn", IsOn);
        this.SaveData();
    }
}
