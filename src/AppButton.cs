/*
 * Downloads an app button's icon and label images and sizes each one to its texture's pixel size.
 * The icon also resizes the box collider so the tap area matches the icon. The coroutine runs on
 * GameManager.Service, and a failed download leaves that image unchanged.
 */
using UnityEngine;
using System.Collections;


public class AppButton: LinkButton
{
	public MeshRenderer Label;

	public void SetTexture(string icon, string label, int version)
	{
		GameManager.Service.StartCoroutine(RequestAppsCoroutine(icon, label, version));
	}
	
	IEnumerator RequestAppsCoroutine(string icon, string label, int version)
	{
		WWW request = new WWW(icon);
		yield return request;
		
		if (string.IsNullOrEmpty(request.error) && request.isDone)
		{
			Loading.SetActive(false);
			Sprite.material.SetTexture("_MainTex", request.texture);
			Sprite.transform.localScale = new Vector3(request.texture.width, request.texture.height, 1);
			// The chained assignment sets the collider size, then copies the same value into the
			// scale. A 128x64 icon gives (128, 64, 1) for both.
			Sprite.transform.localScale = ((BoxCollider)GetComponent<Collider>()).size = new Vector3(request.texture.width, request.texture.height, 1);
		}
		
		// The label is fetched whether or not the icon succeeded.
		request = new WWW(label);
		yield return request;
		
		if (string.IsNullOrEmpty(request.error) && request.isDone)
		{
			Loading.SetActive(false);
			Label.material.SetTexture("_MainTex", request.texture);
			Label.transform.localScale = new Vector3(request.texture.width, request.texture.height, 1);
		}
	}

}
