/*
 * An IMGUI debug window whose buttons forward Facebook actions to the linked FacebookDebugPanel or
 * call GameManager.Service.Facbook directly. OnGUICallback hands DrawWindow to the Debuger on each
 * call and keeps the returned Rect, so the window's position carries over between calls. The score
 * text and the fetched access token are kept in fields so they survive across frames.
 */
using UnityEngine;
using System;

public class FacebookDebeger : MonoBehaviour
{
	Debuger d;
	Rect rect;
	string score = string.Empty;
	string accessToken = string.Empty;
	public FacebookDebugPanel Panel;

	private void OnGUICallback(Debuger d)
	{
		// Only on the first call is the rect seeded from the Debuger's PanelRect; after that, the
		// rect returned by Window is reused.
		if (this.d == null)
		{
			this.rect = d.PanelRect;
		}

		this.d = d;
		this.rect = d.Window(this.gameObject, this.rect, this.DrawWindow, "Facebook Debuger (" + GameManager.Service.Facbook + ")");
	}

	public void DrawWindow(int windowID)
	{
		var buttonSize = new Vector3(120, 30);
		var left = 10;

		if (GUI.Button(new Rect(2, 2, 30, 30), "X"))
		{
			d.CloseWindows(d.Children.IndexOf(this.gameObject));
		}

		GUI.Label(new Rect(left, 52, 60, 30), " Score");
		score = GUI.TextField(new Rect(left + 50, 50, 230, 25), score);
		uint value;
		// The parse runs only after a click; text such as "-3" or "12a" fails uint.TryParse, and
		// nothing is posted.
		if (GUI.Button(new Rect(left + 300, 48, buttonSize.x, buttonSize.y), " PostScore") && uint.TryParse(score, out value))
		{
			Panel.SetScore(value);
		}

		if (GUI.Button(new Rect(left, 100, buttonSize.x, buttonSize.y), "Login"))
		{
			// Requests the publish_stream permission; the callback ignores both its user and its
			// result.
			GameManager.Service.Facbook.Login(new string[] { "publish_stream" }, 
			(user, result) => { });
		}
		if (GUI.Button(new Rect(left + 150, 100, buttonSize.x, buttonSize.y), "Logout"))
		{
			this.Panel.Logout();
		}
		if (GUI.Button(new Rect(left, 150, buttonSize.x, buttonSize.y), " GetMe"))
		{
			Panel.MeRequest();
		}
		if (GUI.Button(new Rect(left + 150, 150, buttonSize.x, buttonSize.y), "GetFriends"))
		{
			this.Panel.FriendsRequest();
		}
		if (GUI.Button(new Rect(left + 300, 150, buttonSize.x, buttonSize.y), "GetAppRequest"))
		{
			this.Panel.AppRequest();
		}
		if (GUI.Button(new Rect(left + 150, 250, buttonSize.x, buttonSize.y), "PostAppRequest"))
		{
			this.Panel.SendTo();
		}
		if (GUI.Button(new Rect(left, 200, buttonSize.x, buttonSize.y), "PostToWall"))
		{
			this.Panel.PostToWall();
		}
		if (GUI.Button(new Rect(left + 150, 200, buttonSize.x, buttonSize.y), "AppPostToWall"))
		{
			this.Panel.PostToWall2();
		}
		if (GUI.Button(new Rect(left + 300, 200, buttonSize.x, buttonSize.y), " GetScore"))
		{
			this.Panel.ScoreRequest();
		}
		if (GUI.Button(new Rect(left, 250, buttonSize.x, buttonSize.y), "PostPhoto"))
		{
			Panel.PostPhoto();
		}
		if (GUI.Button(new Rect(left, 350, buttonSize.x, buttonSize.y), "ShowProfile"))
		{
			Panel.ShowProfiles();
		}
		if (GUI.Button(new Rect(left + 150, 350, buttonSize.x, buttonSize.y), "ShowAppRequests"))
		{
			Panel.ShowAppRequests();
		}
		// Shows the last token fetched by the GetAccessToken button; it stays empty until that
		// button is pressed.
		GUI.Label(new Rect(left, 280, 380, 90), "Token:" + this.accessToken);
		if (GUI.Button(new Rect(left + 300, 100, buttonSize.x, buttonSize.y), " GetAccessToken"))
		{
			accessToken = GameManager.Service.Facbook.GetAccessToken();
		}
		if (GUI.Button(new Rect(left + 300, 350, buttonSize.x, buttonSize.y), " ClasePanel"))
		{
			// Start hides both the profile and app-request sub-panels.
			Panel.Start();
		}
		GUI.DragWindow(new Rect(0, 0, 10000, 2000));
	}
}
