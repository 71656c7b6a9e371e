/*
 * Asks the web service for one promoted app link and passes it to a callback. RequestApps starts
 * the coroutine on GameManager.Service. The coroutine posts AppLinkButtonPostData as JSON,
 * encrypted and URI-escaped, in the form field "data", then reads the reply. A reply starting with
 * * calls the callback with null. A reply starting with # ends without a call. Any other reply is
 * decrypted and parsed as a JSON array, and its first entry becomes an AppInformation.
 */
using UnityEngine;
using System;
using System.Collections;
using LitJson;

public class AppLinkButtonService
{
	public class AppInformation {
		public Int32 offsetx;
		public Int32 offsety;
		public Int32 width;
		public Int32 height;
		public Int32 anchor;
		public String link;
		public String texture;
	}
	
	public void RequestApps( Action<AppInformation> callback )
	{
		GameManager.Service.StartCoroutine( RequestAppsCoroutine(callback) );
	}
	
	IEnumerator RequestAppsCoroutine( Action<AppInformation> callback )
	{
		WWWForm form = new WWWForm();
		var data = new AppLinkButtonPostData();
		// The steps run in order: serialize to JSON, encrypt, then escape for the URI; the reply
		// is undone with the matching Decrypt.
		form.AddField("data", Uri.EscapeUriString(JsonMapper.ToJson(data).Encrypt()));
		
		var request = new WWW("http://api.example/index.php", form);
		yield return request;
		
		// With a null callback, the reply is read but never used.
		if( request.isDone && callback != null )
		{
			if( request.text.StartsWith("*") )
			{
				callback.Invoke( null );
				yield break;
			}
			else if( request.text.StartsWith("#") )
			{
				yield break;
			}
			var decrypted = request.text.Decrypt();
			var jsonData = JsonMapper.ToObject( decrypted );
			// The break after the first call means only entry 0 is reported; an empty array means
			// the callback is never called.
			for(int i = 0; i < jsonData.Count; i++) {
				var jsonDataBox = jsonData[i];
				// Each number goes through ToString and then Convert.ToInt32, so a JSON number 12
				// and a string "12" both give 12.
				var appInformation = new AppInformation()
				{
					offsetx = Convert.ToInt32(jsonDataBox["offsetx"].ToString()),
					offsety = Convert.ToInt32(jsonDataBox["offsety"].ToString()),
					width = Convert.ToInt32(jsonDataBox["width"].ToString()),
					height = Convert.ToInt32(jsonDataBox["height"].ToString()),
					anchor = Convert.ToInt32(jsonDataBox["anchor"].ToString()),
					link = Convert.ToString(jsonDataBox["link"]),
					texture = Convert.ToString(jsonDataBox["texture"])
				};
				callback.Invoke( appInformation );
				break;
			}
		}
	}
}


public class AppLinkButtonPostData : PostData
{
	public String RequestDate;
	public String Store ;
	public String Language;
	public String Version;
	
	public AppLinkButtonPostData()
	{
		// The request time is the device's local clock, in the "yyyy/MM/dd HH:mm:ss" format.
		RequestDate = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
		Language = Application.systemLanguage.ToString();
		Service  = "applink";
		Version  = String.Empty;
		Store    = "googleplay" ;
	}
}
