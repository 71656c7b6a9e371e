/*
 * Holds the game-wide singleton that starts the stage and the HUD and stores a counter used by an
 * IntervalHealer. Awake publishes the instance and builds a Base64 JPG of the share image. Start
 * loads the counter from PlayerPrefs and gives the healer delegates to read and write it.
 * GameInitialize loads the stage and then calls GameStartup. GameStart starts the HUD and the
 * escape game, and signs in to the online services once per instance.
 */
using System;
using UnityEngine;

public class GameController : GameControllerBase
{
    public static GameController Instance;

    public bool Login;

    public int movieCount;

    public IntervalHealer intervalHealer;

    public Texture2D ShareImage;

    [HideInInspector]
    public string ShareImageCode;

    public StageController stageController;

    private void Awake()
    {
        GameController.Instance = this;

        // ShareImage must be assigned before Awake runs, because it is encoded to JPG here.
        this.ShareImageCode = Convert.ToBase64String(this.ShareImage.EncodeToJPG());
    }

    public override void Start()
    {
        this.movieCount = PlayerPrefs.GetInt("movieCount", 1);

        // The healer reads and writes the counter only through these delegates, so every change it
        // makes is saved at once by SetMovieCount.
        this.intervalHealer.GetCount = new Func<int>(GetMovieCount);

        this.intervalHealer.SetCount = new Action<int>(this.SetMovieCount);

        base.Start();
    }

    public int GetMovieCount()
    {
        return this.movieCount;
    }

    public void SetMovieCount(int count)
    {
        this.movieCount = count;

        PlayerPrefs.SetInt("movieCount", this.movieCount);

        PlayerPrefs.Save();
    }

    private void OnDestroy()
    {
        Track.OnEnd();
    }

    public override void GameInitialize()
    {
        this.stageController.Load();

        this.GameStartup();
    }

    public override void GameStart()
    {
        base.GameStart();

        Singleton<GUIGroup>.Instance.HUD.GameStart();

        Singleton<GUIGroup>.Instance.HUD.UpdateCoin();

        EscapeGameController.Instance.GameStart();

        // The Login flag keeps sign-in to a single time, even though GameStart may run again.
        if (!this.Login)
        {
            GameManager.Service.GooglePlus.SignIn(delegate()
            {
            });

            GameManager.Service.GameCenter.Initialize(delegate (bool b)
            {
            });

            this.Login = true;
        }
    }

    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            
        }
    }
}
