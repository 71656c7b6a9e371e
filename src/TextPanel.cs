/*
 * Shows timed captions: Show localizes a key, sizes a backing bar, and fades text and bar in over
 * 0.5 s. They hold for 2 s, fade out over 0.5 s, and then the text is cleared. Stop cancels every
 * tween on the object and resets both to hidden and transparent, so a new caption interrupts the
 * old one. Showing the panel locks the current chapter.
 */
using UnityEngine;

public class TextPanel : Panel {
	
	public tk2dTextMesh Title;
	public tk2dSlicedSprite Back;
	
	protected override void Start() {
		base.Start();
		// Starts hidden and fully transparent.
		Stop();
	}

	protected override void OnEscape() {
	}
	
	public void Stop() {
		iTween.Stop(gameObject);
		Title.gameObject.SetActive(false);
		Back.gameObject.SetActive(false);
		Title.color = new Color(1f, 1f, 1f, 0f);
		Back.color = new Color(1f, 1f, 1f, 0f);
		Title.text = string.Empty;
	}
	
	public void Show(Strings key) {
		Show(key.ToString());
	}
	
	public void Show(string textkey) {
		if(!string.IsNullOrEmpty(textkey)) {
			string text = Localize.Format(textkey);
			// Repeating the caption already on screen does nothing, so repeated triggers do not
			// restart the fade; a null or empty key is ignored.
			if(Title.text != text) {
				Stop();
				Title.gameObject.SetActive(true);
				Back.gameObject.SetActive(true);
				Title.text = text;

                // Bar height scales with line count: text with two newlines has 3 lines and gets
                // an 800 by 180 bar.
                Back.dimensions = new Vector2(800, 60 * text.Split('\n').Length);
				
				// Text fades to white at 0.8 alpha and the bar to black at 0.6; only the text
				// tween chains OnShowCompleted.
				iTween.ValueTo(gameObject, iTween.Hash("from", new Color(1f, 1f, 1f, 0f), 
				                                       "to", new Color(1f, 1f, 1f, 0.8f),
				                                       "time", 0.5,
				                                       "easetype", iTween.EaseType.linear,
				                                       "onupdate", "OnColorUpdate",
				                                       "oncomplete", "OnShowCompleted"));
				
				iTween.ValueTo(gameObject, iTween.Hash("from", new Color(0f, 0f, 0f, 0f), 
				                                       "to", new Color(0f, 0f, 0f, 0.6f),
				                                       "time", 0.5,
				                                       "easetype", iTween.EaseType.linear,
				                                       "onupdate", "OnBackColorUpdate"));
			}
		}
	}
	
	private void OnColorUpdate(Color color) {
		Title.color = color;
	}

	private void OnBackColorUpdate(Color color) {
		Back.color = color;
	}
	
	private void OnShowCompleted() {
		// Both fade-outs wait 2 seconds, which is how long the caption stays fully visible.
		iTween.ValueTo(gameObject, iTween.Hash("delay", 2,
		                                       "from", new Color(1f, 1f, 1f, 0.8f), 
		                                       "to", new Color(1f, 1f, 1f, 0f),
		                                       "time", 0.5,
		                                       "easetype", iTween.EaseType.linear,
		                                       "onupdate", "OnColorUpdate",
		                                       "oncomplete", "OnHideCompleted"));
		
		iTween.ValueTo(gameObject, iTween.Hash("delay", 2,
		                                       "from", new Color(0f, 0f, 0f, 0.6f), 
		                                       "to", new Color(0f, 0f, 0f, 0f),
		                                       "time", 0.5,
		                                       "easetype", iTween.EaseType.linear,
		                                       "onupdate", "OnBackColorUpdate"));
	}
	
	private void OnHideCompleted() {
		// Clearing the text lets the same caption be shown again later.
		Title.text = string.Empty;
		Title.gameObject.SetActive(false);
		Back.gameObject.SetActive(false);
	}

	protected override void OnPanelHided ()
	{
	}

	protected override void OnPanelShowing() {
		// Requires a current chapter, which showing this panel locks.
		EscapeGameController.Instance.CurrentChapter.Lock();
	}
}
