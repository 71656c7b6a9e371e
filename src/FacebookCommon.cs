/*
 * Serializable records for Facebook user details and scores.
 */
using UnityEngine;
using System;

[Serializable]
public class FacebookUserData
{
	public long   uid;
	public string first_name;
	public string last_name;
	public bool   is_app_user;
}

[Serializable]
public class FacebookScoreData
{
	/// <summary>
	/// Starts empty, not null, unlike the other string fields here.
	/// </summary>
	public string user_id = string.Empty;
	public uint   value;
}
