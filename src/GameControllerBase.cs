using UnityEngine;

public class GameControllerBase : MonoBehaviour
{
    public virtual void Start()
    {
        this.GameInitialize();
    }

    public virtual void GameInitialize()
    {
        this.GameStartup();
    }

    // Back to the title: the game screens close and the chapter in play is removed.
    public virtual void GameStartup()
    {
        GUIGroup gui = Singleton<GUIGroup>.Instance;
        gui.HUD.gameObject.SetActive(false);
        gui.Pause.gameObject.SetActive(false);
        gui.Result.gameObject.SetActive(false);
        EscapeGameController game = EscapeGameController.Instance;
        if (game != null && game.CurrentChapter != null)
        {
            game.ChapterParent.Clear();
            game.CurrentChapter = null;
        }
        gui.Startup.Show();
    }

    public virtual void GameStart()
    {
        GUIGroup gui = Singleton<GUIGroup>.Instance;
        gui.Startup.Hide();
        gui.Result.Hide();
        gui.HUD.Show();
    }

    public virtual void GamePause()
    {
        Singleton<GUIGroup>.Instance.Pause.Show();
    }

    // Called once the pause panel has closed; that panel keeps the chapter locked until now.
    public virtual void GameResume()
    {
        EscapeGameController game = EscapeGameController.Instance;
        if (game != null && game.CurrentChapter != null)
        {
            game.CurrentChapter.UnLock();
        }
    }

    public virtual void GameClear()
    {
        Singleton<GUIGroup>.Instance.Result.Show();
    }
}
