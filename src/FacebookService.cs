/*
 * Defines a Facebook client whose convenience overloads fill in defaults and funnel into abstract
 * members. The Android subclass forwards each abstract call to a static Java method. Calls that
 * return a result register their callback with the FacebookReceiver singleton after invoking the
 * Java side, so the reply reaches the most recently registered callback of that shape. Every
 * Android member uses the static Java handle, so Initization must run before any other call.
 */
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class FacbookService
{
	protected FacbookService()
	{
	}

	/// <summary>
	/// Starts as an empty FacebookUserData rather than null, so readers need no null check.
	/// </summary>
	public FacebookUserData Profile = new FacebookUserData();

	public abstract void Initization();

	public abstract void GetMe(Action<FacebookUserData, FacebookOperationResult> callback);

	public abstract void GetFriends(bool requestMe, Action<List<FacebookUserData>, FacebookOperationResult> callback);

	public abstract void GetFriends(bool appUser, bool requestMe, Action<List<FacebookUserData>, FacebookOperationResult> callback);

	/// <summary>
	/// Defaults requestMe to false.
	/// </summary>
	public void GetFriends(Action<List<FacebookUserData>, FacebookOperationResult> callback)
	{
		this.GetFriends(false, callback);
	}

	public abstract void GetUsers(string[] uids, Action<List<FacebookUserData>, FacebookOperationResult> callback);

	public abstract void PostToWall(string link_url, string title, string description, string picture_url);

	public abstract void PostToWall(string message, string link_url, string title, string caption, string description, string picture_url);

	public abstract void GetFriendScores(bool requestMyScore, Action<List<FacebookUserScoreData>, FacebookOperationResult> callback);

	/// <summary>
	/// Defaults requestMyScore to true.
	/// </summary>
	public void GetFriendScores(Action<List<FacebookUserScoreData>, FacebookOperationResult> callback)
	{
		this.GetFriendScores(true, callback);
	}

	public abstract void GetMyScore(Action<FacebookUserScoreData, FacebookOperationResult> callback);

	public abstract void GetUserScores(string[] uids, bool requestMyScore, Action<List<FacebookUserScoreData>, FacebookOperationResult> callback);

	public abstract void PostScore(uint score);

	public abstract void PostScore(uint score, Action<bool> callback);

	/// <summary>
	/// Chains through the id overload, so both id and sender_uid reach the abstract call as null.
	/// </summary>
	public void GetAppRequests(Action<List<FacebookAppRequestData>, FacebookOperationResult> callback)
	{
		this.GetAppRequests(null, callback);
	}

	public void GetAppRequests(string id, Action<List<FacebookAppRequestData>, FacebookOperationResult> callback)
	{
		this.GetAppRequests(id, null, callback);
	}

	public abstract void GetAppRequests(string id, string sender_uid, Action<List<FacebookAppRequestData>, FacebookOperationResult> callback);

	public abstract void DeleteAppRequest(string id);

	public abstract void DeleteAppRequest(string id, Action<bool> callback);

	/// <summary>
	/// Passes an empty string as the title, whereas the uids-only overloads pass null.
	/// </summary>
	public void PostAppRequest(string message)
	{
		this.PostAppRequest(string.Empty, message);
	}

	public void PostAppRequest(string title, string message)
	{
		// A null uids array becomes an empty string in the Android override through FormatIDs, and
		// this path sends frictionless as false.
		this.PostAppRequest(null, title, message, null, false);
	}

	public void PostAppRequest(string[] uids, string title, string message)
	{
		// A null data argument resolves to the (uids, title, message, object) overload, which then
		// sets frictionless to true.
		this.PostAppRequest(uids, title, message, null);
	}

	public void PostAppRequest(string[] uids, string title, string message, bool frictionless)
	{
		this.PostAppRequest(uids, title, message, null, frictionless);
	}

	public void PostAppRequest(string[] uids, string message)
	{
		// The null title and null data resolve to the (uids, title, message, object) overload, so
		// this ends as (uids, null, message, null, true).
		this.PostAppRequest(uids, null, message, null);
	}

	public void PostAppRequest(string[] uids, string message, bool frictionless)
	{
		this.PostAppRequest(uids, null, message, null, frictionless);
	}

	/// <summary>
	/// Overloads that take data but no flag default frictionless to true.
	/// </summary>
	public void PostAppRequest(string[] uids, string message, object data)
	{
		this.PostAppRequest(uids, null, message, data, true);
	}

	public void PostAppRequest(string[] uids, string message, object data, bool frictionless)
	{
		this.PostAppRequest(uids, null, message, data, frictionless);
	}

	public void PostAppRequest(string[] uids, string title, string message, object data)
	{
		this.PostAppRequest(uids, title, message, data, true);
	}

	public abstract void PostAppRequest(object data);

	public abstract void PostAppRequest(string[] uids, string title, string message, object data, bool frictionless);

	public abstract void PostPhoto(string message, Texture2D texture);

	public abstract void Login(string[] permissions, Action<bool> callback);

	public void Login(Action<bool> callback)
	{
		this.Login(null, callback);
	}

	public abstract void Login(string[] permissions, Action<FacebookUserData, FacebookOperationResult> callback);

	public abstract void Logout();

	public abstract string GetAccessToken();

	public abstract bool IsVaildSession();

	/// <summary>
	/// Joins IDs with commas, for example {"1","2"} becomes "1,2". A null or empty array gives an
	/// empty string rather than null. The same helper formats login permissions, and every result
	/// is written to the debug log.
	/// </summary>
	protected string FormatIDs(string[] uids)
	{
		string ids = string.Empty;
		if (uids != null && uids.Length > 0)
		{
			ids = string.Join(",", uids);
		}
		Debug.Log(ids);
		return ids;
	}
}
public class FacbookServiceForAndroid : FacbookService
{
	/// <summary>
	/// Is set only by Initization and shared by all instances, so calls made before Initization
	/// throw a NullReferenceException.
	/// </summary>
	private static AndroidJavaClass native;

	public override void Initization()
	{
		FacbookServiceForAndroid.native = new AndroidJavaClass("jp.tortatra.services.social.facebook.FacebookNative");
	}

	public override void GetMe(Action<FacebookUserData, FacebookOperationResult> callback)
	{
		// The Java call is made first and the callback is registered afterwards.
		FacbookServiceForAndroid.native.CallStatic("getMe", new object[0]);
		Singleton<FacebookReceiver>.Instance.RegestUserDataDelegate(callback);
	}

	public override void GetFriends(bool requestMe, Action<List<FacebookUserData>, FacebookOperationResult> callback)
	{
		// The bool is boxed into the argument array, and the Java overload is chosen by the number
		// and types of the arguments; the two-flag variant below sends appUser and requestMe.
		FacbookServiceForAndroid.native.CallStatic("getFriends", new object[]
		{
			requestMe
		});
		Singleton<FacebookReceiver>.Instance.RegestUserDatasDelegate(callback);
	}

	public override void GetFriends(bool appUser, bool requestMe, Action<List<FacebookUserData>, FacebookOperationResult> callback)
	{
		FacbookServiceForAndroid.native.CallStatic("getFriends", new object[]
		{
			appUser,
			requestMe
		});
		Singleton<FacebookReceiver>.Instance.RegestUserDatasDelegate(callback);
	}

	public override void GetUsers(string[] uids, Action<List<FacebookUserData>, FacebookOperationResult> callback)
	{
		FacbookServiceForAndroid.native.CallStatic("getUsers", new object[]
		{
			this.FormatIDs(uids)
		});
		Singleton<FacebookReceiver>.Instance.RegestUserDatasDelegate(callback);
	}

	public override void PostToWall(string link_url, string title, string description, string picture_url)
	{
		FacbookServiceForAndroid.native.CallStatic("postToWall", new object[]
		{
			link_url,
			title,
			description,
			picture_url
		});
	}

	public override void PostToWall(string message, string link_url, string title, string caption, string description, string picture_url)
	{
		FacbookServiceForAndroid.native.CallStatic("postToWall", new object[]
		{
			message,
			link_url,
			title,
			caption,
			description,
			picture_url
		});
	}

	public override void GetFriendScores(bool requestMyScore, Action<List<FacebookUserScoreData>, FacebookOperationResult> callback)
	{
		FacbookServiceForAndroid.native.CallStatic("getFriendScores", new object[]
		{
			requestMyScore
		});
		Singleton<FacebookReceiver>.Instance.RegestUserScoreDatasDelegate(callback);
	}

	public override void GetMyScore(Action<FacebookUserScoreData, FacebookOperationResult> callback)
	{
		FacbookServiceForAndroid.native.CallStatic("getMyScore", new object[0]);
		Singleton<FacebookReceiver>.Instance.RegestUserScoreDataDelegate(callback);
	}

	public override void GetUserScores(string[] uids, bool requestMyScore, Action<List<FacebookUserScoreData>, FacebookOperationResult> callback)
	{
		FacbookServiceForAndroid.native.CallStatic("getUserScores", new object[]
		{
			this.FormatIDs(uids),
			requestMyScore
		});
		Singleton<FacebookReceiver>.Instance.RegestUserScoreDatasDelegate(callback);
	}

	/// <summary>
	/// Sends the same Java call as the callback overload below, which only adds a registered bool
	/// callback.
	/// </summary>
	public override void PostScore(uint score)
	{
		FacbookServiceForAndroid.native.CallStatic("postScore", new object[]
		{
			score
		});
	}

	public override void PostScore(uint score, Action<bool> callback)
	{
		FacbookServiceForAndroid.native.CallStatic("postScore", new object[]
		{
			score
		});
		Singleton<FacebookReceiver>.Instance.RegestBoolDelegate(callback);
	}

	public override void GetAppRequests(string id, string sender_uid, Action<List<FacebookAppRequestData>, FacebookOperationResult> callback)
	{
		FacbookServiceForAndroid.native.CallStatic("getAppRequests", new object[]
		{
			id,
			sender_uid
		});
		Singleton<FacebookReceiver>.Instance.RegestAppRequestDatasDelegate(callback);
	}

	public override void DeleteAppRequest(string id)
	{
		FacbookServiceForAndroid.native.CallStatic("deleteAppRequest", new object[]
		{
			id
		});
	}

	/// <summary>
	/// Registers a bool callback after the Java call, the same as PostScore with a callback.
	/// </summary>
	public override void DeleteAppRequest(string id, Action<bool> callback)
	{
		FacbookServiceForAndroid.native.CallStatic("deleteAppRequest", new object[]
		{
			id
		});
		Singleton<FacebookReceiver>.Instance.RegestBoolDelegate(callback);
	}

	public override void PostAppRequest(object data)
	{
		// Non-null data is serialized to a JSON string with LitJson, and null is passed through as
		// null.
		FacbookServiceForAndroid.native.CallStatic("postAppRequest", new object[]
		{
			(data != null) ? JsonMapper.ToJson(data) : data
		});
	}

	public override void PostAppRequest(string[] uids, string title, string message, object data, bool frictionless)
	{
		FacbookServiceForAndroid.native.CallStatic("postAppRequest", new object[]
		{
			this.FormatIDs(uids),
			title,
			message,
			(data != null) ? JsonMapper.ToJson(data) : data,
			frictionless
		});
	}

	public override void PostPhoto(string message, Texture2D texture)
	{
		// The texture is encoded to PNG and then to Base64 so it can cross to Java as a string.
		// EncodeToPNG requires the texture to be readable.
		string data = Convert.ToBase64String(texture.EncodeToPNG());
		FacbookServiceForAndroid.native.CallStatic("postPhoto", new object[]
		{
			message,
			data
		});
	}

	/// <summary>
	/// Permissions travel as one comma-joined string, and null permissions send an empty string.
	/// </summary>
	public override void Login(string[] permissions, Action<bool> callback)
	{
		FacbookServiceForAndroid.native.CallStatic("login", new object[]
		{
			this.FormatIDs(permissions)
		});
		Singleton<FacebookReceiver>.Instance.RegestBoolDelegate(callback);
	}

	/// <summary>
	/// The extra true argument selects the Java variant whose reply is user data. That reply goes
	/// to the user-data callback slot instead of the bool slot.
	/// </summary>
	public override void Login(string[] permissions, Action<FacebookUserData, FacebookOperationResult> callback)
	{
		FacbookServiceForAndroid.native.CallStatic("login", new object[]
		{
			this.FormatIDs(permissions),
			true
		});
		Singleton<FacebookReceiver>.Instance.RegestUserDataDelegate(callback);
	}

	public override void Logout()
	{
		FacbookServiceForAndroid.native.CallStatic("logout", new object[0]);
	}

	/// <summary>
	/// Returns the Java result synchronously, with no receiver callback involved.
	/// </summary>
	public override string GetAccessToken()
	{
		return FacbookServiceForAndroid.native.CallStatic<string>("getAccessToken", new object[0]);
	}

	public override bool IsVaildSession()
	{
		return FacbookServiceForAndroid.native.CallStatic<bool>("isVaildSession", new object[0]);
	}
}
