/*
 * Lets the player toggle sound effects, background music and vibration, share the game, and go
 * back to the title. Each toggle flips a flag on GameManager.Sound, saves it at once, then shows
 * or hides the matching "Off" overlay. OnPanelShowing resyncs those overlays with the saved flags
 * whenever the panel opens. Every share path unlocks the same achievement key.
 */
using UnityEngine;
using System;

public class SettingPanel : Panel {
	public GameObject OffSound;
	public GameObject OffMusic;
	public GameObject OffVibrate;
	public GameObject OffMusic2;
	public GameObject TitleButton;
	public Texture2D texture;

	protected override void Start() {
		base.Start();
	}

	protected override void OnPanelShowing() {
		base.OnPanelShowing();
		// Each Off object is active while its setting is disabled, hence the negation.
		OffMusic.SetActive(!GameManager.Sound.IsBGMEnabled);
		OffSound.SetActive(!GameManager.Sound.IsSEEnabled);
		OffVibrate.SetActive(!GameManager.Sound.IsVibrateEnabled);
	}

	public void Vibrate () {
		GameManager.Sound.IsVibrateEnabled = !GameManager.Sound.IsVibrateEnabled;
		GameManager.Sound.Save();
		OffVibrate.SetActive(!GameManager.Sound.IsVibrateEnabled);
		// Buzzes once only when vibration was just turned on, as feedback; turning it off stays
		// silent.
		if(GameManager.Sound.IsVibrateEnabled) {
			GameManager.Sound.Vibrate();
		}
	}
	
	public void Sound () {
		GameManager.Sound.IsSEEnabled = !GameManager.Sound.IsSEEnabled;
		GameManager.Sound.Save();
		OffSound.SetActive(!GameManager.Sound.IsSEEnabled);
	}
	
	public void Music () {
		GameManager.Sound.IsBGMEnabled = !GameManager.Sound.IsBGMEnabled;
		GameManager.Sound.Save();
		OffMusic.SetActive(!GameManager.Sound.IsBGMEnabled);
		
		// Title BGM restarts only when TitleButton is inactive, which StartupPanel.Setting
		// arranges before showing this panel; looping AudioSources in the current chapter are
		// restarted separately, and one-shot sources are skipped.
		if(GameManager.Sound.IsBGMEnabled) {
			if(!TitleButton.activeInHierarchy) {
				GameManager.Sound.PlayBGM(Musics.bgm_title);
			}
			if(EscapeGameController.Instance.CurrentChapter != null) {
				AudioSource[] sources = EscapeGameController.Instance.CurrentChapter.GetComponentsInChildren<AudioSource>();
				foreach(var source in sources) {
					if(source.loop) {
						source.Play();
					}
				}
			}
		}
		else {
			// Mirrors the branch above by stopping BGM and every looping chapter source; the null
			// check covers the case where no chapter is loaded.
			GameManager.Sound.StopBGM();
			if(EscapeGameController.Instance.CurrentChapter != null) {
				AudioSource[] sources = EscapeGameController.Instance.CurrentChapter.GetComponentsInChildren<AudioSource>();
				foreach(var source in sources) {
					if(source.loop) {
						source.Stop();
					}
				}
			}
		}
	}

	public void Facebook() {
		GameManager.Service.Facbook.PostToWall("https://play.google.com/store/apps/details?id=com.example.horror", Localize.Format(Strings.AppName),
		                                       Localize.Format(Strings.SNSMessage, Localize.Format(Strings.Store)), 
		                                       "https://lh4.ggpht.com/UIGmyVRFs_Znl5oLIjvb6YOfy-pVtCpCeTK-jLFLyaScm-23d8j1Omd5mmE3iJ-p9yc");
		Singleton<AchivementController>.Instance.Unlock("ACHIEVEMENT_ID_14");
	}
	
	public void Twitter() {
		Singleton<AchivementController>.Instance.Unlock("ACHIEVEMENT_ID_14");
		// Twitter gets an image as well as text: texture is JPEG-encoded and passed as a Base64
		// string.
		SocialService.PostImageWithMessage(SocialTypes.Twitter, Convert.ToBase64String(texture.EncodeToJPG()), Localize.Format(Strings.SNSMessage, Localize.Format(Strings.Store)));
	}
	
	public void Line() {
        LineService.PostToWall(Localize.Format(Strings.SNSMessage, Localize.Format(Strings.Store)));
		Singleton<AchivementController>.Instance.Unlock("ACHIEVEMENT_ID_14");
	}

    public void WhatsApp()
    {
        WhatsAppService.PostToWall(Localize.Format(Strings.SNSMessage, Localize.Format(Strings.Store)));
        Singleton<AchivementController>.Instance.Unlock("ACHIEVEMENT_ID_14");
    }

	/// <summary>
	/// For facebook the placeholder stays empty; otherwise the store line is formatted with sender
	/// first, e.g. GetMessage(false, "x") formats GooglePlay with "x" and inserts that into
	/// SNSMessage.
	/// </summary>
	public string GetMessage(bool facebook, string sender) {
		string message = string.Empty;
		string loc = string.Empty;
		if(!facebook) {
			loc = Localize.Format(Strings.GooglePlay, sender);
		}
		message = Localize.Format(Strings.SNSMessage, loc);
		return message;
	}
	
	public void GoTitle () {
		MessageDialog dialog = MessageDialog.Show(Localize.Format(Strings.do_you_go_title), DialogButtons.YesNo);
		// The panel hides only on Yes; GameInitialize runs in the first callback passed to Fade,
		// and the second is empty.
		dialog.Callback = delegate(DialogButtons button) {
			if(button == DialogButtons.Yes) {
				Hide();
				Singleton<GUIGroup>.Instance.Fade(
					()=> {
						GameController.Instance.GameInitialize();
					},
					()=> {
					}
				);
			}
		};
	}
	
	public void Share() {
		Singleton<AchivementController>.Instance.Unlock("ACHIEVEMENT_ID_14");
		// GameController's ShareImageCode goes to the native share sheet together with the
		// localized message.
		Native.showActivityView(Localize.Format(Strings.SNSMessage, Localize.Format(Strings.Store)), GameController.Instance.ShareImageCode);
	}
}
