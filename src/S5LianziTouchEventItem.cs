/*
 * Toggles a curtain open and closed, with the state saved under SaveKey plus "IsOn" and restored
 * in Awake. Water drops play in an endless loop from Awake. While the curtain is on, the chapter's
 * own audio is disabled and a moan repeats every 60 seconds. Each time the curtain is turned off,
 * a counter goes up. When it reaches GuiCount, a ghost image replaces Normal once, with shock
 * effects, a saved completion flag and an achievement.
 */
using System.Collections;
using UnityEngine;

public class S5LianziTouchEventItem : TouchEventItem
{
    public GameObject[] Open;

    public GameObject[] Close;

    public bool IsOn;

    public int GuiCount;

    public int CurrentGuiCount;

    public GameObject Gui;

    public GameObject Normal;

    public bool showGui = false;

    public GameObject BlackCollider;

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

        // Started once and never stopped, so it runs as long as this object is active.
        StartCoroutine(PlayerSound());
    }

    private void Start()
    {
        if (IsOn)
        {
            Chapter.Audio.gameObject.SetActive(false);

            // Started by name so StopCoroutine with the same name in OnTouch can stop it.
            StartCoroutine("StartSoundCoroutine");
        }
    }

    public override void EventStart()
    {
        base.EventStart();

        if (IsOn)
        {
            Chapter.Audio.gameObject.SetActive(false);
        }
    }

    IEnumerator PlayerSound()
    {
        while (true)
        {
            // Integer Random.Range excludes 4, so the delay is 1, 2 or 3 seconds.
            yield return new WaitForSeconds(UnityEngine.Random.Range(1, 4));

            if (UnityEngine.Random.Range(0, 2) == 0)
            {
                GameManager.Sound.PlaySE(Sounds.se_waterdrop1);
            }
            else
            {
                GameManager.Sound.PlaySE(Sounds.se_waterdrop2);
            }
        }
    }

    IEnumerator StartSoundCoroutine()
    {
        while(true)
        {
            yield return new WaitForSeconds(60 * 1);
            GameManager.Sound.PlaySE(Sounds.se_voice_umeki2);
        }
    }

    public override void OnTouch(GameObject gameObject)
    {
        GameManager.Sound.PlaySE(TouchSound);
        if (IsOn)
        {
            IsOn = false;
            StopCoroutine("StartSoundCoroutine");
            foreach (GameObject go in Open)
            {
                go.SetActive(IsOn);
            }
            foreach (GameObject go in Close)
            {
                go.SetActive(!IsOn);
            }

            // Only turning the curtain off counts toward GuiCount.
            CurrentGuiCount++;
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
        }

        // Turning the curtain back on always swaps the ghost out for Normal, even after the ghost
        // has been shown.
        if (IsOn)
        {
            Chapter.Audio.gameObject.SetActive(false);

            StartCoroutine("StartSoundCoroutine");

            Normal.SetActive(true);
            Gui.SetActive(false);
        }
        // The black collider is active only while the curtain is on.
        BlackCollider.SetActive(IsOn);

        // With GuiCount 2, the sequence is off (count 1), on, off (count 2), and the ghost
        // appears. showGui keeps it from firing again in this session.
        if (!showGui && !IsOn && CurrentGuiCount == GuiCount)
        {
            showGui = true;
            Normal.SetActive(false);
            Gui.SetActive(true);

            GameManager.Sound.PlaySE(Sounds.se_shock);
            GameManager.Sound.Vibrate();
            Singleton<EffectController>.Instance.ShowHeartEffect(0.5f, 7);

            iTween.ShakePosition(Chapter.chapterCamera.gameObject, iTween.Hash(
                                    "amount", new Vector3(20, 20, 0),
                                    "time", 0.5));

            // Saved immediately; only IsOn is written to this item's own save data below, not the
            // counter or showGui.
            PlayerPrefs.SetInt(CompletedKey, 1);
            PlayerPrefs.Save();

            Singleton<AchivementController>.Instance.Unlock("YOUR_ACHIEVEMENT_ID_GHOST");
        }

        this.SetData(SaveKey + "IsOn", IsOn);
        this.SaveData();
    }
}
