/*
 * An IMGUI debug window that triggers GameManager.Service.GameCenter calls to initialize,
 * synchronize, show the leaderboard or achievements, and report achievement progress. The
 * achievement id and progress are typed into two text fields, which are kept in fields between
 * frames. The window Rect is stored from each Debuger.Window call.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GameCenterDebuger : MonoBehaviour
{
	Debuger d;
	Rect rect;
	string text = string.Empty;
	string progress = string.Empty;

	private void OnGUICallback(Debuger d)
	{
		// The Rect comes from PanelRect only on the first call, while d is still null.
		if (this.d == null)
		{
			this.rect = d.PanelRect;
		}

		this.d = d;
		this.rect = d.Window(this.gameObject, this.rect, this.DrawWindow, "Game Center Debuger");
	}

	public void DrawWindow(int windowID)
	{
		var buttonSize = new Vector3(120, 30);
		var left = 10;

		if (GUI.Button(new Rect(2, 2, 30, 30), "X"))
		{
			d.CloseWindows(d.Children.IndexOf(this.gameObject));
		}

        if (GUI.Button(new Rect(left, 50, buttonSize.x, buttonSize.y), "Initialize"))
        {
            // The initialize callback ignores its result.
            GameManager.Service.GameCenter.Initialize((b) =>
            {

            });
        }

        if (GUI.Button(new Rect(left + 150, 50, buttonSize.x, buttonSize.y), "Synchronize"))
		{
            GameManager.Service.GameCenter.Synchronize();
        }

        if (GUI.Button(new Rect(left, 100, buttonSize.x, buttonSize.y), "Leaderboard"))
        {
            GameManager.Service.GameCenter.ShowLeaderboard();
        }

        if (GUI.Button(new Rect(left + 150, 100, buttonSize.x, buttonSize.y), "Achievements"))
        {
            GameManager.Service.GameCenter.ShowAchievements();
        }

        text = GUI.TextField(new Rect(left, 350, 220, buttonSize.y), text);
		progress = GUI.TextField(new Rect(left + 230, 350, 50, buttonSize.y), progress);
        double value;
        // Progress is parsed with double.TryParse under the current culture, and only after a
        // click. Unparsable text skips the report, while the id text is sent even if it is empty.
        if (GUI.Button(new Rect(left + 290, 350, buttonSize.x + 20, buttonSize.y), "ReportAchievement") && double.TryParse(progress, out value))
		{
            GameManager.Service.GameCenter.ReportAchievement(text, value, (status) =>
            {
                // Logs the returned achievement ID and status.
                Debug.Log("Achie:" + status.ID + " S:" + status.Status);
            });
        }

		GUI.DragWindow(new Rect(0, 0, 10000, 2000));
	}

	public void OnRequestIndexChanged(int index)
	{
		Debug.Log(index);
	}

	public void MultiRequestProgress(float progress)
	{
		Debug.Log(progress);
	}
	public void AllRequestCompleted<T>(List<T> result)
	{
		Debug.Log(result);

		foreach (var bundle in result)
		{
			Debug.Log(bundle);
		}
	}
}
