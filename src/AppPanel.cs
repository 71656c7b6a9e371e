/*
 * A promotional panel. On Start it asks AppPanelService for an app, then creates a link button
 * from the prefab under Foreground, pointing at the returned link. When the button's texture has
 * been set, the background and close button appear, with the close button at the coordinates the
 * service sent.
 */
using UnityEngine;

public class AppPanel : Panel
{
	public LinkButton LinkButtonPrefab;
	public GameObject CloseButton;
	
	public AppPanelService Service = new AppPanelService();
	
	/// <summary>
	/// Overridden with an empty body, so the escape key does nothing on this panel.
	/// </summary>
	protected override void OnEscape()
	{
		
	}
	
	protected override void Start ()
	{
		base.Start();
		
		Service.RequestApps(
			(element)=>
			{
				// The service's no-app reply calls back with null: no button is made.
				if(element == null)
				{
					return;
				}
				LinkButton linkButton = GameManager.Instantiate<LinkButton>(LinkButtonPrefab);
				linkButton.Loading.SetActive(false);
				linkButton.Style = null;
				linkButton.Url = element.link;
				// The background and close button stay hidden until this callback runs.
				linkButton.SetTexture(element.texture, ()=>
				      {
					Background.gameObject.SetActive(true);
					CloseButton.gameObject.SetActive(true);
					CloseButton.transform.localPosition = new Vector3( element.closex, element.closey, -20f);
				});
				
				linkButton.transform.parent = Foreground.transform;
				linkButton.transform.localPosition = Vector3.zero;
			});
	}
}
