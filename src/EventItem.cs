/*
 * Base scene event with a persisted lifecycle of started, then completed. Initialize restores
 * state through LoadData or, on first run, hides OnStartHidden and may auto-start; EventStart
 * shows OnStartShow, Complete opens any attached content panel, and CompletedByContent toggles the
 * completion objects and starts chained events. Each state change is stored under keys derived
 * from SaveKey, and a committed Save sets SaveKey itself to 1 so LoadData can tell that saved
 * state exists.
 */
using System;
using UnityEngine;

public class EventItem : SaveLoadMonoBehaviour
{
    public String CompletedKey;

    public String UnlockAchivement;
    
    public String SaveKey;

    public ChapterController Chapter;

    public EscapeContent Content;

    public EventItem[] OnCompleteStart;

    public GameObject[] OnStartHidden;

    public GameObject[] OnCompleteHidden;

    public GameObject[] OnStartShow;

    public GameObject[] OnCompleteShow;

    public bool IsAutoStart;

    public bool IsStart;

    public bool IsExcuting;

    public bool IsCompleted;

    public bool IsOneShot;

    public Boolean IsNeedContentComplete;

    public string CompletedSound;

    public bool IsCompleting;

    public bool DebugExcute;

    public virtual EventTypes Type {
        get {
            return EventTypes.Normal;
        }
    }

    public virtual void Initialize() {
        // When saved state exists, LoadData has already reapplied visibility, so the first-run
        // defaults here are skipped.
        if (!LoadData()) {
            foreach (GameObject hidden in OnStartHidden) {
                hidden.SetActive(false);
            }
            IsStart = false;
            if (IsAutoStart) {
                EventStart();
            }
            IsExcuting = false;
            IsCompleted = false;
        }
    }

    public override void Load() {

    }

    public virtual bool LoadData() {
        // SaveKey holds 1 once Save(true) has run; without it this returns false and changes
        // nothing.
        bool saved = this.GetData<int>(SaveKey, 0) == 1;
        if (saved) {
            IsStart = this.GetData<int>(SaveKey + "IsStart", 0) == 1;
            if (IsStart) {
                foreach (GameObject show in OnStartShow) {
                    show.SetActive(true);
                }
            }
            IsCompleted = this.GetData<int>(SaveKey + "IsCompleted", 0) == 1;
            if (IsCompleted) {
                foreach (GameObject show in OnCompleteShow) {
                    show.SetActive(true);
                }
                foreach (GameObject hidden in OnCompleteHidden) {
                    hidden.SetActive(false);
                }
            }
        }
        return saved;
    }

    public virtual void Save() {
        Save(true);
    }

    public override void Save(bool commit) {
        // Save(false) writes nothing; only a commit marks SaveKey and flushes.
        if (commit) {
            SetData(SaveKey, 1);
            SaveData();
        }
    }

    public virtual void Excute() {
        IsExcuting = true;
        Complete();
    }

    public virtual void EventStart() {
        // A completed one-shot event cannot be restarted; any other restart clears the completed
        // flag in memory.
        if (IsCompleted && IsOneShot) {
            return;
        }
        IsStart = true;
        IsExcuting = false;
        IsCompleted = false;
        foreach (GameObject show in OnStartShow) {
            show.SetActive(true);
        }
        SetData(SaveKey + "IsStart", true);
        Save();
    }

    void Update() {
        // Inspector toggle: setting DebugExcute runs Excute once on the next frame and resets
        // itself.
        if (DebugExcute) {
            DebugExcute = false;
            Excute();
        }
    }

    public virtual void Complete() {
        if (IsOneShot) {
            // IsCompleting blocks a repeat completion of a one-shot event even before
            // CompletedByContent sets IsCompleted.
            if (IsCompleting || IsCompleted) {
                return;
            }
        }
        IsCompleting = true;
        // Content is tried as information, then item, then small game; only the first matching
        // type opens a panel.
        if (Content != null) {
            EscapeInformation information = Content as EscapeInformation;
            if (information != null) {
                EscapeGameController.Instance.CallDetailPanel(information);
            } else {
                EscapeItem item = Content as EscapeItem;
                if (item != null) {
                    EscapeGameController.Instance.CallItemDetailPanel(item);
                } else {
                    EscapeSmallGame game = Content as EscapeSmallGame;
                    if (game != null) {
                        EscapeGameController.Instance.CallGamePanel(game);
                    }
                }
            }
        }
        // With IsNeedContentComplete set, completion waits for a later CompletedByContent call,
        // but the achievement, CompletedKey and sound still happen now.
        if (!IsNeedContentComplete) {
            CompletedByContent();
        }
        if (!String.IsNullOrEmpty(UnlockAchivement)) {
            AchivementController.Instance.Unlock(UnlockAchivement);
        }
        if (!String.IsNullOrEmpty(CompletedKey)) {
            PlayerPrefs.SetInt(CompletedKey, 1);
            PlayerPrefs.Save();
        }
        GameManager.Sound.PlaySE(CompletedSound);
    }

    public virtual void CompletedByContent() {
        IsCompleted = true;
        foreach (GameObject show in OnCompleteShow) {
            show.SetActive(true);
        }
        foreach (GameObject hidden in OnCompleteHidden) {
            hidden.SetActive(false);
        }
        // Chained events start after this event's own objects are toggled and before its completed
        // flag is saved.
        foreach (EventItem starting in OnCompleteStart) {
            starting.EventStart();
        }
        SetData(SaveKey + "IsCompleted", true);
        Save();
    }

}
