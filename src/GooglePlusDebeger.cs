/*
 * Debug window for the GooglePlus service. On each OnGUICallback it registers a draggable window
 * with the Debuger. DrawWindow shows the sign-in state plus buttons to sign in and out, load and
 * show achievements, show the leaderboard and submit a score. The show and submit buttons sign in
 * first when needed and act only if sign-in succeeds. Loaded achievements become a grid of
 * buttons, each unlocking its achievement.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePlusDebeger : MonoBehaviour
{
    private Debuger d;
    private Rect rect;
    private List<Achievement> achievements;

    void OnGUICallback(Debuger d)
    {
        // Only the first callback, while d is still null, seeds the window rect from the panel
        // rect. Later calls pass back the rect that d.Window returned last time.
        if (this.d == null)
        {
            rect = d.PanelRect;
        }
        this.d = d;
        rect = d.Window(gameObject, rect, DrawWindow, "Google Plus Debuger");
    }

    public void DrawWindow(int windowID)
    {
        Vector3 buttonSize = new Vector3(150f, 30f);
        float left = 10f;

        if (GUI.Button(new Rect(2f, 2f, 30f, 30f), "X"))
        {
            // Closes this window by passing this GameObject's index in the Debuger's Children
            // list.
            d.CloseWindows(d.Children.IndexOf(gameObject));
        }

        GUI.Label(new Rect(left, 50f, buttonSize.x, buttonSize.y), "State:");
        GUI.Label(new Rect(left + 80f, 50f, buttonSize.x, buttonSize.y), GameManager.Service.GooglePlus.IsSignedIn() ? "SignedIn" : "SignedOut");

        if (GUI.Button(new Rect(left, 100f, buttonSize.x, buttonSize.y), "SignIn"))
        {
            GameManager.Service.GooglePlus.SignIn((bool success) =>
            {
                Debug.Log("SignIn:" + success);
            });
        }

        if (GUI.Button(new Rect(left + 180f, 100f, buttonSize.x, buttonSize.y), "SignOut"))
        {
            GameManager.Service.GooglePlus.SignOut();
        }

        if (GUI.Button(new Rect(left, 150f, buttonSize.x, buttonSize.y), "LoadAchievements"))
        {
            GameManager.Service.GooglePlus.LoadAchievements((List<Achievement> list) =>
            {
                // The list is stored for the grid below, which stays hidden while achievements is
                // null.
                achievements = list;
            });
        }

        if (GUI.Button(new Rect(left + 180f, 150f, buttonSize.x, buttonSize.y), "ShowAchievements"))
        {
            if (GameManager.Service.GooglePlus.IsSignedIn())
            {
                GameManager.Service.GooglePlus.ShowAchievements();
            }
            else
            {
                GameManager.Service.GooglePlus.SignIn((bool success) =>
                {
                    if (success)
                    {
                        GameManager.Service.GooglePlus.ShowAchievements();
                    }
                });
            }
        }

        if (GUI.Button(new Rect(left, 200f, buttonSize.x, buttonSize.y), "ShowLeaderboard"))
        {
            if (GameManager.Service.GooglePlus.IsSignedIn())
            {
                GameManager.Service.GooglePlus.ShowLeaderboard();
            }
            else
            {
                GameManager.Service.GooglePlus.SignIn((bool success) =>
                {
                    if (success)
                    {
                        GameManager.Service.GooglePlus.ShowLeaderboard();
                    }
                });
            }
        }

        if (GUI.Button(new Rect(left + 180f, 200f, buttonSize.x, buttonSize.y), "SubmitScore"))
        {
            if (GameManager.Service.GooglePlus.IsSignedIn())
            {
                // Submits the fixed score 100.
                GameManager.Service.GooglePlus.SubmitScore(100L);
            }
            else
            {
                GameManager.Service.GooglePlus.SignIn((bool success) =>
                {
                    if (success)
                    {
                        GameManager.Service.GooglePlus.SubmitScore(100L);
                    }
                });
            }
        }

        if (achievements != null)
        {
            for (int i = 0; i < achievements.Count; i++)
            {
                // Two-column grid: columns are 240 px apart and rows are 50 px apart starting at y
                // 250. For example, i = 3 lands at x 250, y 300, with width 220.
                if (GUI.Button(new Rect(left + 240 * (i % 2), 250 + 50 * (i / 2), buttonSize.x + 70f, buttonSize.y), achievements[i].Name))
                {
                    GameManager.Service.GooglePlus.UnlockAchievement(achievements[i].ID);
                }
            }
        }

        // The drag rect far exceeds the window, so dragging works from anywhere in it.
        GUI.DragWindow(new Rect(0f, 0f, 10000f, 2000f));
    }
}
