/*
 * On Start, asks NicoTextureService for an entry. Unless the entry is null, it downloads that
 * entry's texture URL, sets the result as NicoUI's background texture and calls FlipTexture.
 */
using UnityEngine;
using System.Collections;

public class NicoTexture : MonoBehaviour
{
	public LinkButton LinkButtonPrefab;
	public NicoNicoUI NicoUI;
	public GameObject CloseButton;
	
	public NicoTextureService Service = new NicoTextureService();

	void Start()
	{
		Service.RequestApps(
			(element)=>
			{
				// A null entry is skipped, so no download starts.
				if (element == null)
					return;
				
				SetTexture(element.texture);
			});
	}
	
	public void SetTexture(string url)
	{
		StartCoroutine(RequestAppsCoroutine(url));
	}
	
	IEnumerator RequestAppsCoroutine(string url)
	{
		WWW request = new WWW(url);
		yield return request;
		
		if (string.IsNullOrEmpty(request.error) && request.isDone)
		{
			// The "as" cast returns null instead of throwing, and the null check then skips the
			// update.
			var tex = request.texture as Texture2D;
			
			if(tex != null)
			{
				NicoUI.backgroundTexture = tex;
				NicoUI.FlipTexture();
			}
		}
	}
}
