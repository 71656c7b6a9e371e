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
		if (this.d == null)
		{
			this.rect = d.PanelRect;
		}

		this.d = d;
		this.rect = d.Window(this.gameObject, this.rect, this.DrawWindow, "Facebook Debuger (" + GameManager.Service.Facbook + ")");
	}

	public void DrawWindow(int windowID)
	{
		var c = new Vector3(120, 30);
		var left = 10;

		if (GUI.Button(new Rect(2, 2, 30, 30), "X"))
		{
			d.CloseWindows(d.Children.IndexOf(this.gameObject));
		}

		GUI.Label(new Rect(left, 52, 60, 30), " Score");
		score = GUI.TextField(new Rect(left + 50, 50, 230, 25), score);
		uint value;
		if (GUI.Button(new Rect(left + 300, 48, c.x, c.y), " PostScore") && uint.TryParse(score, out value))
		{
			Panel.SetScore(value);
		}

		if (GUI.Button(new Rect(left, 100, c.x, c.y), "Login"))
		{
			GameManager.Service.Facbook.Login(new string[] { "publish_stream" }, 
			(t, r) => { });
		}
		if (GUI.Button(new Rect(left + 150, 100, c.x, c.y), "Logout"))
		{
			this.Panel.Logout();
		}
		if (GUI.Button(new Rect(left, 150, c.x, c.y), " GetMe"))
		{
			Panel.MeRequest();
		}
		if (GUI.Button(new Rect(left + 150, 150, c.x, c.y), "GetFriends"))
		{
			this.Panel.FriendsRequest();
		}
		if (GUI.Button(new Rect(left + 300, 150, c.x, c.y), "GetAppRequest"))
		{
			this.Panel.AppRequest();
		}
		if (GUI.Button(new Rect(left + 150, 250, c.x, c.y), "PostAppRequest"))
		{
			this.Panel.SendTo();
		}
		if (GUI.Button(new Rect(left, 200, c.x, c.y), "PostToWall"))
		{
			this.Panel.PostToWall();
		}
		if (GUI.Button(new Rect(left + 150, 200, c.x, c.y), "AppPostToWall"))
		{
			this.Panel.PostToWall2();
		}
		if (GUI.Button(new Rect(left + 300, 200, c.x, c.y), " GetScore"))
		{
			this.Panel.ScoreRequest();
		}
		if (GUI.Button(new Rect(left, 250, c.x, c.y), "PostPhoto"))
		{
			Panel.PostPhoto();
		}
		if (GUI.Button(new Rect(left, 350, c.x, c.y), "ShowProfile"))
		{
			Panel.ShowProfiles();
		}
		if (GUI.Button(new Rect(left + 150, 350, c.x, c.y), "ShowAppRequests"))
		{
			Panel.ShowAppRequests();
		}
		GUI.Label(new Rect(left, 280, 380, 90), "Token:" + this.accessToken);
		if (GUI.Button(new Rect(left + 300, 100, c.x, c.y), " GetAccessToken"))
		{
			accessToken = GameManager.Service.Facbook.GetAccessToken();
		}
		if (GUI.Button(new Rect(left + 300, 350, c.x, c.y), " ClasePanel"))
		{
			Panel.Start();
		}
		GUI.DragWindow(new Rect(0, 0, 10000, 2000));
	}
}
