/*
 * Shows a downloaded image on Sprite, scaled to the texture's pixel size, and hides the Loading
 * object once the image arrives. If the download fails, the Loading object stays visible.
 */
using UnityEngine;
using System.Collections;

public class Image : MonoBehaviour
{
	public GameObject Loading;
	public MeshRenderer Sprite;
	Texture2D texture;
	
	public void SetTexture(string url, int version)
	{
		StartCoroutine(RequestAppsCoroutine(url, version));
	}
	
	IEnumerator RequestAppsCoroutine(string url, int version)
	{
		WWW request = new WWW(url);
		yield return request;
		
		if (string.IsNullOrEmpty(request.error) && request.isDone)
		{
			Loading.SetActive(false);
			if (texture != null)
				Destroy(texture);
			texture = request.texture;
			Sprite.material.SetTexture("_MainTex", texture);
			Sprite.transform.localScale = new Vector3(texture.width, texture.height, 1);
		}
		request.Dispose();
	}
}
