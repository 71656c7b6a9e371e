/*
 * Runs one chapter's event items every frame. Awake binds every item in Items to this chapter and
 * initializes it. While the chapter is not locked, Update advances PlayTime, counts taps and
 * dispatches each started item by its Type. Time items fire once PlayTime has run Time seconds
 * past their StartTime. Touch-count items get the running tap count, but only on a frame with a
 * new tap. Lock and UnLock freeze this loop and the MapController on the same object.
 */
using UnityEngine;

public class ChapterController : MonoBehaviour
{
    public EventItem[] Items;

    public MapController Map;

    public bool IsLock;

    public ChapterCamera chapterCamera;

    public AudioSource Audio;

    public float PlayTime;

    public tk2dTextMesh Title;

    public tk2dTextMesh Date;

    private int touchCount;

    protected virtual void Awake()
    {
        Map = GetComponent<MapController>();
        IsLock = false;
        foreach (EventItem item in Items)
        {
            item.Chapter = this;
            item.Initialize();
        }
        // With BGM disabled, only looping child audio sources are stopped; one-shot sources keep
        // playing.
        if (!GameManager.Sound.IsBGMEnabled)
        {
            foreach (AudioSource source in GetComponentsInChildren<AudioSource>())
            {
                if (source.loop)
                {
                    source.Stop();
                }
            }
        }
    }

    public virtual void StartChapter()
    {
        // Touch-count items count taps from this point, but PlayTime is not reset here.
        touchCount = 0;
        // Check-all gates hide the HUD for their sequence and leave it to the next room.
        Singleton<GUIGroup>.Instance.HUD.gameObject.SetActive(true);
        // The tutorial runs until its last step stores the pref.
        if (PlayerPrefs.GetInt("Tutorial", 0) == 0 && Singleton<Tutorial>.Instance == null)
        {
            Tutorial.Initialize();
        }
    }

    public void Lock()
    {
        IsLock = true;
        if (Map != null)
        {
            Map.IsLock = true;
        }
    }

    public void UnLock()
    {
        IsLock = false;
        if (Map != null)
        {
            Map.IsLock = false;
        }
    }

    void Update()
    {
        if (IsLock)
        {
            return;
        }
        PlayTime += Time.deltaTime;
        bool tapped = Input.GetMouseButtonDown(0);
        if (tapped)
        {
            touchCount++;
        }
        foreach (EventItem item in Items)
        {
            if (item == null || !item.IsStart)
            {
                continue;
            }
            switch (item.Type)
            {
                case EventTypes.Touch:
                    ((TouchEventItem)item).CheckTouch();
                    break;
                case EventTypes.Time:
                    TimeEventItem timeItem = (TimeEventItem)item;
                    // IsExcuting is set before Excute so the item does not fire again next frame
                    // while it runs. For example, with StartTime 3 and Time 2, it fires on the
                    // first frame where PlayTime reaches 5.
                    if (!item.IsExcuting && !item.IsCompleted && PlayTime - timeItem.StartTime >= timeItem.Time)
                    {
                        item.IsExcuting = true;
                        item.Excute();
                    }
                    break;
                case EventTypes.TouchCount:
                    if (tapped && !item.IsExcuting && !item.IsCompleted)
                    {
                        ((TouchCountEventItem)item).CheckTouch(touchCount);
                    }
                    break;
            }
        }
    }
}
