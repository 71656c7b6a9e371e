/*
 * Resumes the game through GameController once the pause panel finishes hiding.
 */
using UnityEngine;

public class PausePanel : Panel
{
    protected override void OnPanelHided()
    {
        GameController.Instance.GameResume();
    }
}
