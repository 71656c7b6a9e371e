/*
 * Fills one ranking row from user data; FacebookDebugPanel sets the rank and score labels itself.
 */
using UnityEngine;

public class FacebookRankingItem : MonoBehaviour
{
	public object Tag;
	public FacebookPhoto Photo;
	public UILabel No;
	public UILabel Name;
	public UILabel Score;
	public string UID;

	public void Refresh(FacebookUserData user)
	{
		// The Name label is optional; Photo is always assigned.
		if (this.Name != null)
		{
			this.Name.text = user.last_name + user.first_name;
		}
		UID = user.uid.ToString();
		this.Photo.UID = user.uid.ToString();
	}
}
