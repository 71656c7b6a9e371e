/*
 * Fetches one promotional panel entry from the web service and passes it to a callback. It works
 * like the app link request but sends service "apppanel" with version "2". It logs the raw reply
 * and reads the close button's position as floats along with the link and the texture URL. A reply
 * starting with * calls the callback with null; one starting with # ends without a call.
 */
using UnityEngine;
using System;
using System.Collections;
using LitJson;

public class AppPanelService
{
	public class AppInformation {
		public float closex;
		public float closey;
		public String link;
		public String appid;
		public String texture;
	}
	

	public void RequestApps( Action<AppInformation> callback )
	{
		GameManager.Service.StartCoroutine( RequestAppsCoroutine(callback) );
	}
	
	IEnumerator RequestAppsCoroutine( Action<AppInformation> callback )
	{
		WWWForm form = new WWWForm();
		var data = new AppPanelPostData();
		// The JSON is encrypted and then URI-escaped; the reply below is only decrypted.
		var edata = Uri.EscapeUriString(JsonMapper.ToJson(data).Encrypt());
		form.AddField("data", edata);
		var request = new WWW("http://api.example/index.php", form);
		
		yield return request;
		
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
			// Logs the still-encrypted reply text before decryption.
			Debug.Log("Response:" + request.text);
			var decrypted = request.text.Decrypt();
			var jsonData = JsonMapper.ToObject( decrypted );
			// Breaks after the first call, so only the first panel in the array is used; an empty
			// array means no callback.
			for(int i = 0; i < jsonData.Count; i++) {
				var jsonDataBox = jsonData[i];
				var appInformation = new AppInformation()
				{
					closex = Convert.ToSingle(jsonDataBox["closex"].ToString()),
					closey = Convert.ToSingle(jsonDataBox["closey"].ToString()),
					link = Convert.ToString(jsonDataBox["link"]),
					texture = Convert.ToString(jsonDataBox["texture"])
				};
				callback.Invoke( appInformation );
				break;
			}
		}
	}
}


public class AppPanelPostData : PostData
{
	public String RequestDate;
	public String Store ;
	public String Language;
	public String Version;
	public AppPanelPostData()
	{
		RequestDate = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
		Language = Application.systemLanguage.ToString();
		Service  = "apppanel";
		Version = "2";
		Store = "googleplay" ;
	}
}
