/*
 * Result screen buttons: return to startup, retry the game, or open the Game Center leaderboard.
 */
using UnityEngine;

public class ResultPanel : Panel
{
    public tk2dTextMesh Score;
    public void GoStartup()
    {
        GameController.Instance.GameInitialize();
    }

    public void Retry()
    {
        GameController.Instance.GameStart();
    }

    public void MoreGame()
    {
    }

    public void Ranking()
    {
        GameManager.Service.GameCenter.ShowLeaderboard();
    }
}
