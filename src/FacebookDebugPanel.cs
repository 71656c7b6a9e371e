/*
 * Runs Facebook requests through GameManager.Service.Facbook and shows the results in NGUI labels
 * and grids. Profiles and AppRequests are two sub-panels: each Show method turns one on and the
 * other off, and Start hides both. Asynchronous callbacks fill the panel. Profile requests end in
 * ShowUserProfiles, friend scores rebuild UsersGrid, and app requests rebuild MessageGrid. Each
 * built row stores its data in Tag and points its UIButtonMessage at this object. ShowProfile and
 * DeleteAppRequest take the clicked row or button and read that data back from Tag.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class FacebookDebugPanel : MonoBehaviour
{
	public UILabel IsAppUser;
	public UILabel UID;
	public UILabel Score;
	public UILabel UserName;
	public UIGrid UsersGrid;
	public UIGrid MessageGrid;
	public FacebookPhoto Photo;
	public FacebookRankingItem ItemPrefab;
	public FacebookAppRequestsItem AppRequestItemPrefab;
	public GameObject AppRequests;
	public GameObject Profiles;

	public void Start()
	{
		this.Profiles.SetActive(false);
		this.AppRequests.SetActive(false);
	}

	public void ShowProfiles()
	{
		this.Profiles.SetActive(true);
		this.AppRequests.SetActive(false);
	}

	public void ShowAppRequests()
	{
		this.Profiles.SetActive(false);
		this.AppRequests.SetActive(true);
	}

	public void ClseProfiles()
	{
		this.Profiles.SetActive(false);
	}

	public void ClseAppRequests()
	{
		this.AppRequests.SetActive(false);
	}

	public void MeRequest()
	{
        GameManager.Service.Facbook.GetMe((me, result) =>
        {
            // The me result is copied into a score record with score 0 so that it can go through
            // ShowUserProfiles.
            var user = new FacebookUserScoreData();
            user.first_name = me.first_name;
            user.last_name = me.last_name;
            user.is_app_user = me.is_app_user;
            user.uid = me.uid;
            user.score = 0;
            ShowUserProfiles(user);
        });
	}

	public void ScoreRequest()
	{
        GameManager.Service.Facbook.GetMyScore((me, result) =>
        {
            ShowUserProfiles(me);
        });
	}

	public void ShowProfile(GameObject row)
	{
		// The row must carry a FacebookRankingItem whose Tag holds a FacebookUserScoreData, as set
		// in GetFacebookFriendsProfile; any other Tag type makes the cast throw.
		var user = (FacebookUserScoreData)row.GetComponent<FacebookRankingItem>().Tag;
		ShowUserProfiles(user);
	}

	public void ShowUserProfiles(FacebookUserScoreData profile)
	{
		// Last name and first name are joined with no separator between them.
		this.UserName.text = profile.last_name + profile.first_name;
		this.UID.text = profile.uid.ToString();
		this.IsAppUser.text = profile.is_app_user ? "YES" : "NO";
		this.Photo.UID = profile.uid.ToString();
		Score.text = profile.score.ToString();
	}

	public void SendTo()
	{
		GameManager.Service.Facbook.PostAppRequest("title", "Facebook debug test message.");
	}

	public void PostToWall()
	{
        GameManager.Service.Facbook.PostToWall("http://www.facebook.com", "name", "Description", "http://upload.wikimedia.org/wikipedia/commons/thumb/b/bc/Bristol.zoo.capybara.arp.jpg/250px-Bristol.zoo.capybara.arp.jpg");
	}

    public void PostToWall2()
    {
        GameManager.Service.Facbook.PostToWall("messages", "http://www.facebook.com", "name", "caption", "Description", "http://upload.wikimedia.org/wikipedia/commons/thumb/b/bc/Bristol.zoo.capybara.arp.jpg/250px-Bristol.zoo.capybara.arp.jpg");
    }

	public void PostPhoto()
	{
		var screenShot = new ScreenShot();
        GameManager.Service.Facbook.PostPhoto("test", screenShot.Capture());
	}

	public void PostImageToWall()
	{
	}

	public void Logout()
	{
        GameManager.Service.Facbook.Logout();
	}

	public void SetScore(uint score)
	{
        GameManager.Service.Facbook.PostScore(score, (succeeded) =>
        {
            UnityEngine.Debug.Log("PostScore:" + succeeded);
        });
	}

	public void FriendsRequest()
	{
        GameManager.Service.Facbook.GetFriendScores(this.GetFacebookFriendsProfile);
	}

	public void GetFacebookFriendsProfile(List<FacebookUserScoreData> users, FacebookOperationResult result)
	{
		// Old rows are detached from the grid by the callback passed to Clear before any new ones
		// are added.
		this.UsersGrid.transform.Clear(t => t.parent = null);

		int n = 0;
		// Rows are ranked by score, highest first, and n gives ranks 1, 2, 3 in that order.
		// OrderByDescending keeps tied scores in the order the service returned them.
		foreach (var user in users.OrderByDescending(u => u.score))
		{
			++n;

			var item = (FacebookRankingItem)GameObject.Instantiate(this.ItemPrefab);

			item.Tag = user;
			item.GetComponent<UIButtonMessage>().target = this.gameObject;
			// Reparenting keeps the world transform, so scale and position are reset to local
			// defaults below before Reposition lays the rows out.
			item.transform.parent = this.UsersGrid.transform;
			GameObject.Destroy(item.GetComponent<UIPanel>());
			item.transform.localScale = Vector3.one;
			item.transform.localPosition = Vector2.zero;
			item.No.text = n.ToString();
			item.Score.text = user.score.ToString();
			item.Refresh(user);
		}

		this.UsersGrid.Reposition();
	}

	public void AppRequest()
	{
        GameManager.Service.Facbook.GetAppRequests(this.OnGetAppRequestsCompleted);
	}

	public void OnGetAppRequestsCompleted(List<FacebookAppRequestData> datas, FacebookOperationResult result)
	{
		List<GameObject> destroy = new List<GameObject>();
		// Children are gathered first so that detaching them does not change the hierarchy while
		// it is being enumerated.
		foreach (Transform item in this.MessageGrid.transform)
		{
			destroy.Add(item.gameObject);
		}

		foreach (var child in destroy)
		{
			// Destroy only takes effect later in the frame, so each row is detached first to leave
			// the grid empty for the Reposition call below.
			child.transform.parent = null;
			GameObject.Destroy(child);
		}

		this.MessageGrid.Reposition();

		int n = 0;
		foreach (var request in datas)
		{
			++n;
			var item = (FacebookAppRequestsItem)GameObject.Instantiate(this.AppRequestItemPrefab);
			item.Tag = request;
			item.Button.target = this.gameObject;
			item.transform.parent = this.MessageGrid.transform;
			GameObject.Destroy(item.GetComponent<UIPanel>());
			item.transform.localScale = Vector3.one;
			item.transform.localPosition = Vector2.zero;
			// Requests are numbered from 1 in the order received, without sorting.
			item.No.text = n.ToString();
			item.Refresh(request);
		}

		this.MessageGrid.Reposition();
	}

	public void DeleteAppRequest(GameObject button)
	{
		// The clicked button must be a direct child of the FacebookAppRequestsItem row.
		var item = button.transform.parent.GetComponent<FacebookAppRequestsItem>();
		var request = (FacebookAppRequestData)item.Tag;
        GameManager.Service.Facbook.DeleteAppRequest(request.request_id, (succeeded) =>
        {
            // After a successful delete, the list is fetched again, which rebuilds MessageGrid; on
            // failure, the grid stays as it is.
            if (succeeded)
            {
                AppRequest();
            }
        });
	}
}
