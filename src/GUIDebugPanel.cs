/*
 * Debug panel actions. ShowDebugPanel toggles the Foreground, and AddDiamond only triggers a game
 * save. Initialize deletes every PlayerPrefs key, including saved puzzle and digit progress, and
 * quits.
 */
using UnityEngine;

public class GUIDebugPanel : Panel
{
    public void ShowDebugPanel()
    {
        Foreground.gameObject.SetActive(!Foreground.gameObject.activeInHierarchy);
    }

    public void ItemAdd()
    {
    }

    public void AddDiamond()
    {
        GameManager.Instance.GameSave();
    }

    public void AddGolden()
    {
    }

    public void Initialize()
    {
        PlayerPrefs.DeleteAll();
        Application.Quit();
    }
}
