/*
 * Sends a form post to a remote endpoint from a coroutine and hands the first returned texture
 * entry to a callback. RequestApps starts the coroutine on GameManager.Service, the body is
 * NicoTexturePostData serialized by JsonMapper, passed through ObjectExtends.Encrypt and URI
 * escaping, and the reply goes through ObjectExtends.Decrypt before parsing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class NicoTextureService{
	public class AppInformation{
		public string	texture;
	};

	public NicoTextureService () {
	}
	public void RequestApps(Action<AppInformation> callback){
		GameManager.Service.StartCoroutine ( RequestAppsCoroutine( callback ) );
	}
	private IEnumerator RequestAppsCoroutine(Action<AppInformation> callback){

		WWWForm form = new WWWForm();
		NicoTexturePostData postData = new NicoTexturePostData ();
		form.AddField("data",Uri.EscapeUriString(ObjectExtends.Encrypt( JsonMapper.ToJson(postData))));

		WWW request = new WWW("http://services.example/index.php", form);

		yield return request;

		if(request.isDone){
			// With a null callback the reply is never parsed.
			if(callback!=null){
				if(request.text.StartsWith("*"))//Not Exists
				{
					callback(null);
					yield break;
				}
				else if(request.text.StartsWith("#"))//Something error
				{
					// The callback is never invoked here, so callers get no signal.
					yield break;
				}
				string dumpsString = ObjectExtends.Decrypt (request.text);
				JsonData dumps = JsonMapper.ToObject(dumpsString);
				for(int i=0;i<dumps.Count;i++)
				{
					JsonData dump = dumps[i];
					AppInformation info = new AppInformation();
                    info.texture = Convert.ToString( dump["texture"] );
                    callback(info);
					// Only the first entry is delivered, so a three-element array yields one
					// callback.
					break;//only one change displayed
				}
				// An empty array skips the loop and reports null, like the "*" reply.
				if(dumps.Count==0)
					callback(null);
			}
		}
	}
}

public class NicoTexturePostData : PostData{
	public string RequestDate;
	public string Store;

	public string Language;
	public string Version;

	public NicoTexturePostData()
		: base()
	{
		RequestDate = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
		Language = Application.systemLanguage.ToString();
		Service = "niconico";
		Version = string.Empty;
		Store = "googleplay";
	}
}
