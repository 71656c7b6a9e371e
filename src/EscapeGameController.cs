/*
 * Registers itself as the static Instance, tracks total and per-stage play time, and swaps chapter
 * prefabs under ChapterParent. Awake sets Instance and restores the chapter index, Start reads
 * both timers, Update adds frame time, and pause or quit write the timers back. GameStart,
 * NextChapter and GotoChapter all go through StartChapter, which reports the previous stage with
 * its time, clears the old content and loads the named prefab.
 */
using UnityEngine;
using System;

public class EscapeGameController : SaveLoadMonoBehaviour {

    public static EscapeGameController Instance;

    public Transform ChapterParent;

    public LightGameController LightGame;
    public LockController LockGame;
    public PasswordController PasswordGame;
    public PuzzleController PuzzleGame;
    public SearchController SearchGame;
    public MatchController MatchGame;

    /// <summary>
    /// Prefab names indexed by CurrentChapterIndex; an index past the end throws in the
    /// chapter-starting methods.
    /// </summary>
    public string[] Chapters;
    
    public ChapterController CurrentChapter;

    public int CurrentChapterIndex;

    public bool DebugMode;

    public float PlayTime;
    
    public string Complete;

    public string CompleteText;

    public string CompleteCoin;

    public float StagePlayTime;

    public bool PrintKey;

    public void Start () {
        PlayTime = PlayerPrefs.GetFloat("EDGESPlayGameTime");
        StagePlayTime =  PlayerPrefs.GetFloat("EDGESStagePlayGameTime");
    }

    void Update () {
        PlayTime += Time.deltaTime;
        StagePlayTime += Time.deltaTime;
    }

    void OnApplicationPause(bool pause) {
        if (pause) {
            // Timers are written only on pause here and on quit below, so time played since the
            // last write is not stored until one of these runs.
            PlayerPrefs.SetFloat("EDGESPlayGameTime", PlayTime);
            PlayerPrefs.SetFloat("EDGESStagePlayGameTime", StagePlayTime);
            PlayerPrefs.Save();
        }
    }

    void OnApplicationQuit() {
        PlayerPrefs.SetFloat("EDGESPlayGameTime", PlayTime);
        PlayerPrefs.SetFloat("EDGESStagePlayGameTime", StagePlayTime);
        PlayerPrefs.Save();
    }

    void Awake() {
        Instance = this;
        Load();
    }

    public override void Save(bool commit) {
        SetData("EscapeGameControllerCurrentChapterIndex", CurrentChapterIndex);
        SaveData();
    }

    public override void Load() {
        CurrentChapterIndex = this.GetData<int>("EscapeGameControllerCurrentChapterIndex");
    }

    public void CallDetailPanel(EscapeInformation infomation) {
        GUIGroup.Instance.Detail.Show(infomation);
	}

    public void CallItemDetailPanel(EscapeItem item) {
        GUIGroup.Instance.ItemDetail.Show(item);
    }



    public void CallGamePanel(EscapeSmallGame game) {
        GUIGroup.Instance.Game.Show(game);
	}
    
    public void GameStart() {
        StartChapter(Chapters[CurrentChapterIndex]);
    }

    public void NextChapter() {
        // The index is incremented before loading and saved afterwards; on the last chapter the
        // array access throws before Save runs.
        CurrentChapterIndex++;
        StartChapter(Chapters[CurrentChapterIndex]);
        Save(true);
    }

    public void GotoChapter(int chapter) {
        // For chapter 11 only, the HUD's toileteCompleted flag is refreshed from PlayerPrefs
        // before loading.
        if (chapter == 11) {
            GUIGroup.Instance.HUD.toileteCompleted = PlayerPrefs.GetInt("ToiletCompleted") == 1;
        }
        CurrentChapterIndex = chapter;
        StartChapter(Chapters[CurrentChapterIndex]);
        Save(true);
    }

    public void StartChapter(string chapterName) {

        Track.OnMissionBegin(chapterName);
        // No completion is reported while no chapter is loaded yet; the clone suffix is stripped
        // so the report uses the prefab name, and the stage timer is reset only after the report.
        if (CurrentChapter != null ) {
            Track.OnMissionCompleted(CurrentChapter.name.Replace("(Clone)", string.Empty) + "T:" + StagePlayTime);
        }

        StagePlayTime = 0;
        ChapterParent.Clear();
        Resources.UnloadUnusedAssets();

        ChapterController instance = GameManager.Load<ChapterController>(chapterName);
        instance.transform.parent = ChapterParent;
        instance.transform.localPosition = Vector3.zero;
        CurrentChapter = instance;
        instance.gameObject.SetActive(true);
        CurrentChapter.StartChapter();
    }
    
}
