/*
 * Sets the static Instance to the most recently awakened instance and stores the current scenario
 * and stage numbers. UnLock, Save, Load and the IGameController methods have empty bodies, so
 * calling them changes nothing.
 */
using UnityEngine;

public class StageController : SaveLoadMonoBehaviour, IGameController
{
    public static StageController Instance;

    public int CurrentScenario;
    public int CurrentStage;

    void Awake()
    {
        Instance = this;
    }

    public void UnLock(int scenario, int stage)
    {

    }

    public override void Save(bool commit)
    {
        
    }

    public override void Load()
    {
        
    }

    public void GameStart()
    {
    }

    public void GameClear()
    {
    }

    public void GameOver()
    {
    }

    public void GamePause()
    {
    }

    public void GameQuit()
    {
    }

    public void GameBack()
    {
    }
}
