/*
 * Keeps the callbacks waiting for Facebook replies and hands each reply to the right one. A caller
 * registers a callback first. The private On...Completed and On...Error methods then receive the
 * reply string. Each takes the matching callback, clears its field and invokes it with parsed data
 * or an error, so a callback runs at most once. Each kind of request has its own field, so a
 * second registration replaces the callback still waiting. Most registrations also start a TimeOut
 * timer that fails the callback with "Time out." if no reply has come by then.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using Prime31;

public class FacebookReceiver : Singleton<FacebookReceiver>
{
	/// <summary>
	/// Seconds each timed registration waits before its callback is failed.
	/// </summary>
	public const float									TimeOut = 5.0f; // second.
	
	/// <summary>
	/// Shared by the friends reply and the users reply, so whichever comes first takes the
	/// callback. Its time-out goes through OnGetUsersError.
	/// </summary>
	private Action<List<FacebookUserData>, FacebookOperationResult> userDataDelegates;
	private Action<List<FacebookUserScoreData>, FacebookOperationResult> userScoreDataDelegates;
	private Action<FacebookUserScoreData, FacebookOperationResult> userScoreDataDelegate;
	private Action<FacebookUserData, FacebookOperationResult> userDataDelegate;
	/// <summary>
	/// Has no timer. One waiting callback serves the login, post and delete replies alike.
	/// </summary>
	private Action<bool> boolDelegate;
	private Action<List<FacebookAppRequestData>, FacebookOperationResult> apprequestDataDelegate;
	// A new request stops the time-out of the last one of its kind, which may have completed.
	private Coroutine userDataTimeOut, userDatasTimeOut, userScoreDataTimeOut, userScoreDatasTimeOut, apprequestDataTimeOut;
	
	/// <summary>
	/// Waits for the OnGetMe reply. Registering again replaces the callback and restarts the timer.
	/// </summary>
	public void RegestUserDataDelegate(Action<FacebookUserData, FacebookOperationResult> callback)
	{
		userDataDelegate = callback;
		if(userDataTimeOut != null) StopCoroutine(userDataTimeOut);
		userDataTimeOut = StartCoroutine(UserDataDelegateTimeOut(TimeOut));
	}
	
	/// <summary>
	/// If the reply came first, the field is already null, so the time-out finds nothing to fail.
	/// </summary>
	private IEnumerator UserDataDelegateTimeOut(float timeOut)
	{
		yield return new WaitForSeconds(timeOut);
		OnGetMeError("Time out.");
	}
	
	/// <summary>
	/// Used for both friend lists and user lists. The time-out clears the same field that
	/// OnGetFriendsCompleted reads.
	/// </summary>
	public void RegestUserDatasDelegate(Action<List<FacebookUserData>, FacebookOperationResult> callback)
	{
		this.userDataDelegates = callback;
		if(userDatasTimeOut != null) StopCoroutine(userDatasTimeOut);
		userDatasTimeOut = StartCoroutine(UserDataDelegatesTimeOut(TimeOut));
	}
	
	private IEnumerator UserDataDelegatesTimeOut(float timeOut)
	{
		yield return new WaitForSeconds(timeOut);
		OnGetUsersError("Time out.");
	}
	
	public void RegestUserScoreDataDelegate(Action<FacebookUserScoreData, FacebookOperationResult> callback)
	{
		this.userScoreDataDelegate = callback;
		if(userScoreDataTimeOut != null) StopCoroutine(userScoreDataTimeOut);
		userScoreDataTimeOut = StartCoroutine(UserScoreDataDelegateTimeOut(TimeOut));
	}
	
	public void RegestUserScoreDatasDelegate(Action<List<FacebookUserScoreData>, FacebookOperationResult> callback)
	{
		this.userScoreDataDelegates = callback;
		if(userScoreDatasTimeOut != null) StopCoroutine(userScoreDatasTimeOut);
		userScoreDatasTimeOut = StartCoroutine(UserScoreDatasDelegateTimeOut(TimeOut));
	}
	
	// The single score and the scores lists time out on their own, so one fails only its own callback.
	private IEnumerator UserScoreDataDelegateTimeOut(float timeOut)
	{
		yield return new WaitForSeconds(timeOut);
		// The field is cleared before the invoke, so a scores reply that arrives late does not
		// call this callback a second time.
		var callback = userScoreDataDelegate;
		userScoreDataDelegate = null;
		
		if(callback != null) 
		{
			callback.Invoke(null, new FacebookOperationResult(false, new Exception("Time out.")));
		}
	}
	
	private IEnumerator UserScoreDatasDelegateTimeOut(float timeOut)
	{
		yield return new WaitForSeconds(timeOut);
		var callbacks = userScoreDataDelegates;
		userScoreDataDelegates = null;
		
		if(callbacks != null) 
		{
			callbacks.Invoke(null, new FacebookOperationResult(false, new Exception("Time out.")));
		}
	}
	
	/// <summary>
	/// With no timer, a callback whose reply never comes waits until the next registration replaces
	/// it.
	/// </summary>
	public void RegestBoolDelegate(Action<bool> callback)
	{
		this.boolDelegate = callback;
	}
	
	public void RegestAppRequestDatasDelegate(Action<List<FacebookAppRequestData>, FacebookOperationResult> callback)
	{
		this.apprequestDataDelegate = callback;
		if(apprequestDataTimeOut != null) StopCoroutine(apprequestDataTimeOut);
		apprequestDataTimeOut = StartCoroutine(ApprequestDataDelegateTimeOut(TimeOut));
	}
	
	private IEnumerator ApprequestDataDelegateTimeOut(float timeOut)
	{
		yield return new WaitForSeconds(timeOut);
		OnGetAppRequestsError("Time out.");
	}
	
	#region Recieve callback functions.
	
	private void OnGetAppRequestsCompleted(string param)
	{
		// Take-and-clear: the field is emptied before the callback runs, so a reply and a later
		// time-out cannot both reach the same callback.
		var callback = apprequestDataDelegate;
		apprequestDataDelegate = null;
		
		if(callback != null) 
		{
			// param is expected to be a JSON array of objects with request_id and message. If the
			// mapping throws, the callback has already been cleared and is never called.
			List<FacebookAppRequestData> returnData = JsonMapper.ToObject<List<FacebookAppRequestData>>(param);
			callback.Invoke(returnData, new FacebookOperationResult(true));
		}
	}
	                                      
	private void OnGetAppRequestsError(string param)
	{
		var callback = apprequestDataDelegate;
		apprequestDataDelegate = null;
		
		if(callback != null) 
		{
			callback.Invoke(null, new FacebookOperationResult(false, new Exception(param)));
		}
	}
	
	/// <summary>
	/// Post, delete and login replies all report through the one bool callback: true on completion,
	/// false on error. The error text is dropped.
	/// </summary>
	private void OnDeleteAppRequestCompleted()
	{
		InvokeBoolDeleate(true);
	}
	
	private void OnDeleteAppRequestError(string param)
	{
		InvokeBoolDeleate(false);
	}
	
	private void OnPostAppRequestCompleted()
	{
		InvokeBoolDeleate(true);
	}
	
	private void OnPostAppRequestError(string param)
	{
		InvokeBoolDeleate(false);
	}
	
	private void OnGetMeCompleted(string param)
	{
		var callback = userDataDelegate;
		userDataDelegate = null;
		
		if(callback != null)
		{
			// Only the first mapped user is passed on, so the reply must hold at least one
			// element.
			List<FacebookUserData> returnData = JsonMapper.ToObject<List<FacebookUserData>>(param);
			callback.Invoke(returnData[0], new FacebookOperationResult(true));
		}
	}
	
	private void OnGetMeError(string param)
	{
		var callback = userDataDelegate;
		userDataDelegate = null;
		
		if(callback != null)
		{
			callback.Invoke(null, new FacebookOperationResult(false, new Exception(param)));
		}
	}
	
	/// <summary>
	/// Consumes the same list callback as OnGetUsersCompleted.
	/// </summary>
	private void OnGetFriendsCompleted(string param)
	{
		CheckJsonData(param);
		
		var callback = userDataDelegates;
		userDataDelegates = null;
		
		if(callback != null)
		{
			List<FacebookUserData> returnData = JsonMapper.ToObject<List<FacebookUserData>>(param);
			callback.Invoke(returnData, new FacebookOperationResult(true));
		}
	}
	
	private void OnGetFriendsError(string param)
	{
		var callback = userDataDelegates;
		userDataDelegates = null;
		
		if(callback != null)
		{
			callback.Invoke(null, new FacebookOperationResult(false, new Exception(param)));
		}
	}
	
	private void OnLoginCompleted(string param)
	{
		InvokeBoolDeleate(true);
	}
	
	private void OnLoginError(string param)
	{
		InvokeBoolDeleate(false);
	}
	
	private void OnGetUsersCompleted(string param)
	{
		var callback = userDataDelegates;
		userDataDelegates = null;
		
		if(callback != null)
		{
			List<FacebookUserData> returnData = JsonMapper.ToObject<List<FacebookUserData>>(param);
			callback.Invoke(returnData, new FacebookOperationResult(true));
		}
	}
	
	private void OnGetUsersError(string param)
	{
		var callback = userDataDelegates;
		userDataDelegates = null;
		
		if(callback != null)
		{
			callback.Invoke(null, new FacebookOperationResult(false, new Exception(param)));
		}
	}
	
	/// <summary>
	/// One scores reply answers both score callbacks. The JSON is an array of named result sets.
	/// The set named "users" gives the people, and the set named "scores" gives their values,
	/// joined where user_id equals uid. Example: users uid 1 and uid 2, with scores [{user_id:2,
	/// value:50}], give two entries: uid 1 with score 0 and uid 2 with score 50.
	/// </summary>
	private void OnGetScoresCompleted(string param)
	{
		CheckJsonData(param);
		
		var callbacks  = userScoreDataDelegates;
		userScoreDataDelegates = null;
		
		var callback = userScoreDataDelegate;
		userScoreDataDelegate = null;
		
		// Nothing is parsed when no callback is waiting.
		if(callbacks != null || callback != null)
		{
			JsonData jsonData = JsonMapper.ToObject(param);
			JsonData users = null;
			JsonData scores = null;
			
			// Entries with any other name are ignored. Both "scores" and "users" must be present,
			// because the loops below read their Count.
			for(int i = 0; i < jsonData.Count; i++)
			{
				switch(jsonData[i]["name"].ToString())
				{
				case "scores" : scores = jsonData[i]["fql_result_set"];break;
				case "users"  : users  = jsonData[i]["fql_result_set"];break;
				}
			}
			
			List<FacebookUserScoreData> returnData = new List<FacebookUserScoreData>();
			
			for(int i = 0; i < users.Count; i++)
			{
				FacebookUserScoreData friendscore = new FacebookUserScoreData();
				JsonData user = users[i];
				friendscore.uid = Convert.ToInt64(user["uid"].ToString());
				friendscore.first_name = user["first_name"].ToString();
				friendscore.last_name = user["last_name"].ToString();
				friendscore.is_app_user = Convert.ToBoolean(user["is_app_user"].ToString());
				
				// Each user is checked against every score, and ids are compared as strings. If
				// several scores share a user_id, the last one wins. A user with no score keeps
				// the default of 0.
				for(int j = 0; j < scores.Count; j++)
				{
					JsonData score = scores[j];
					
					if(Convert.ToString(score["user_id"]) == Convert.ToString(user["uid"]))
					{
						friendscore.score = Convert.ToUInt32(score["value"].ToString());
					}
				}
				
				returnData.Add(friendscore);
			}
			
			
			if(callback != null)
			{
				// The single callback gets the first user's entry. If no users came back, it gets
				// a failure with no exception.
				if(returnData.Count == 0)
				{
					callback.Invoke(null, new FacebookOperationResult(false));
				}
				else
				{
					callback.Invoke(returnData[0], new FacebookOperationResult(true));
				}
			}
			
			if(callbacks != null)
			{
				callbacks.Invoke(returnData, new FacebookOperationResult(true));
			}
		}
	}
	
	/// <summary>
	/// Fails both score callbacks with the same message, the list callback first.
	/// </summary>
	private void OnGetScoresError(string param)
	{
		var callbacks  = userScoreDataDelegates;
		userScoreDataDelegates = null;
		
		var callback = userScoreDataDelegate;
		userScoreDataDelegate = null;
		
		if(callbacks != null) 
		{
			callbacks.Invoke(null, new FacebookOperationResult(false, new Exception(param)));
		}
		
		if(callback != null) 
		{
			callback.Invoke(null, new FacebookOperationResult(false, new Exception(param)));
		}
	}
	
	private void OnPostScoreCompleted()
	{
		InvokeBoolDeleate(true);
	}
	
	private void OnPostScoreError(string param)
	{
		InvokeBoolDeleate(false);
	}
	
	private void OnPostToWallCompleted()
	{
		InvokeBoolDeleate(true);
	}

	private void OnPostToWallError(string param)
	{
		InvokeBoolDeleate(false);
	}
	
	private void OnPostPhotoCompleted()
	{
		InvokeBoolDeleate(true);
	}
	
	private void OnPostPhotoError(string param)
	{
		InvokeBoolDeleate(false);
	}
	
	/// <summary>
	/// Take-and-clear for the bool callback, so one reply answers one request.
	/// </summary>
	private void InvokeBoolDeleate(bool param)
	{
		var callback = boolDelegate;
		boolDelegate = null;
		
		if(callback != null)
		{
			callback.Invoke(param);
		}
	}
	
	/// <summary>
	/// Writes the raw reply to the Unity console.
	/// </summary>
	private void CheckJsonData(string jsonString)
	{
		Debug.Log(jsonString);
	}
	
	#endregion
}
