/*
 * Runs the title screen. On first play (GamePlayFlag 0), showing the panel starts a warning alert
 * that fades out after 30 seconds or on tap. A scrolling opening caption follows, and when it
 * finishes it sets the flag and starts the game; later visits go straight to the menu with title
 * music. RestGame wipes all PlayerPrefs except unlocked achievements and IsGameAllUnlock, reloads
 * items, resets chapter and play time, and reshows the panel under a fade. The closing flag stops
 * the alert fade from starting twice and is cleared on reset so the alert can run again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StartupPanel : Panel {
	public GameObject Opening;
	public GameObject Content;
	public GameObject Alert;
	public GameObject Text;
    public GameObject Jusou2Button;
	
	/// <summary>
	/// Guards CloseAlert; set when the fade begins and cleared only by RestGame.
	/// </summary>
	private bool closing;
	public GameObject GooglePlay;
	public GameObject GameCenter;
	public GameObject ContinueButton;

	/// <summary>
	/// Back on the title screen quits the app rather than closing the panel.
	/// </summary>
	protected override void OnEscape() {
		Native.ApplicationQuit();
	}

	protected override void Start() {
		base.Start();
		GooglePlay.SetActive(true);
		GameCenter.SetActive(false);
	}
	
    public void jusou_link_2()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.horror2");
    }

    public void jusou_link_3()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.horror3");
    }
	
	protected override void OnPanelShowed() {
		base.OnPanelShowed();
		// An interstitial is requested every time the panel finishes showing.
		Native.DisplayInterstitial();
	}
	
	public void Share() {
		Singleton<AchivementController>.Instance.Unlock("ACHIEVEMENT_ID_14");
		Native.showActivityView(Localize.Format(Strings.SNSMessage, Localize.Format(Strings.Store)), GameController.Instance.ShareImageCode);
	}
	
	public void GameStart() {
		// Title music stops before the fade, and GameController.GameStart runs in the fade's first
		// callback.
		GameManager.Sound.StopBGM();
		Singleton<GUIGroup>.Instance.Fade(
			()=> {
				GameController.Instance.GameStart();
			},
			()=> {
			}
		);
	}

	public void GameNew() {
		// Once the game has been cleared, the reset needs no confirmation; otherwise a Yes/No
		// dialog guards it, and No leaves everything unchanged.
		if(PlayerPrefs.GetInt("GameCleared", 0) == 1) {
			RestGame();
		}
		else {
			MessageDialog dialog = MessageDialog.Show(Localize.Format(Strings.msg_newgame), DialogButtons.YesNo);
			dialog.Callback = delegate(DialogButtons button) {
				if(button == DialogButtons.Yes) {
					RestGame();
				}
			};
		}
	}

	private void RestGame() {
		List<string> unlockedKeys = new List<string>();
		string[] Achievemnets = new string[]{
			"ACHIEVEMENT_ID_01",
			"ACHIEVEMENT_ID_02",
			"ACHIEVEMENT_ID_03",
			"ACHIEVEMENT_ID_04",
			"ACHIEVEMENT_ID_05",
			"ACHIEVEMENT_ID_06",
			"ACHIEVEMENT_ID_07",
			"ACHIEVEMENT_ID_08",
			"ACHIEVEMENT_ID_09",
			"ACHIEVEMENT_ID_11",
			"ACHIEVEMENT_ID_12",
			"ACHIEVEMENT_ID_13",
			"ACHIEVEMENT_ID_14",
			"ACHIEVEMENT_ID_15",
			"ACHIEVEMENT_ID_16",
			"ACHIEVEMENT_ID_17",
			"ACHIEVEMENT_ID_18",
			"ACHIEVEMENT_ID_19",
			"ACHIEVEMENT_ID_20",
			"ACHIEVEMENT_ID_21",
		};

		// Unlocked achievements are read before DeleteAll because every key is erased; only keys
		// stored as 1 survive.
		foreach(string key in Achievemnets) {
			if(PlayerPrefs.GetInt(key, 0) == 1) {
				unlockedKeys.Add(key);
			}
		}

		int IsGameAllUnlock = PlayerPrefs.GetInt("IsGameAllUnlock", 0);
		// DeleteAll also clears GameCleared and GamePlayFlag, so the next showing treats the
		// player as new and replays the alert and opening.
		PlayerPrefs.DeleteAll();

		foreach(string key in unlockedKeys) {
			PlayerPrefs.SetInt(key, 1);
		}
		// IsGameAllUnlock is written back whatever its value, including 0.
		PlayerPrefs.SetInt("IsGameAllUnlock", IsGameAllUnlock);

		PlayerPrefs.Save();
		// Items and the bag icon are reloaded from the now nearly empty prefs; the chapter reset
		// is skipped when no EscapeGameController exists.
		ItemController.Instance.Load();
		Singleton<GUIGroup>.Instance.HUD.BagIcon.SetSprite("btn_item");
		if(EscapeGameController.Instance != null) {
			EscapeGameController.Instance.CurrentChapterIndex = 0;
			EscapeGameController.Instance.PlayTime = 0;
		}

		Singleton<GUIGroup>.Instance.Fade(
			()=> {
				closing = false;
				GameManager.Sound.StopBGM();
				// Restores full alpha on the alert that the earlier fade left transparent, then
				// reruns OnPanelShowing to choose the alert or menu path.
				OnColorUpdate(Color.white);
				OnPanelShowing();
			},
			()=> {
			}
		);
	}
	
	protected override void OnPanelShowing() {
		if(PlayerPrefs.GetInt("GameCleared", 0) == 1) {
			ContinueButton.SetActive(false);
		}
		else{
			ContinueButton.SetActive(true);
		}

		if(PlayerPrefs.GetInt("GamePlayFlag", 0) == 0) {
			StartCoroutine(StartAlert());
		}
		else {
			GameManager.Sound.PlayBGM(Musics.bgm_title);
			Content.gameObject.SetActive(true);
			Opening.gameObject.SetActive(false);
			Alert.gameObject.SetActive(false);
		}
	}

	private IEnumerator StartAlert() {
		Alert.gameObject.SetActive(true);
		Content.gameObject.SetActive(false);
		Opening.gameObject.SetActive(false);
		// Auto-closes after 30 seconds; a tap that reaches CloseAlert first stops this coroutine
		// through StopAllCoroutines.
		yield return new WaitForSeconds(30);
		CloseAlert();
	}

	public void CloseAlert() {
		if(!closing) {
			closing = true;
			StopAllCoroutines();
			// Fades the alert from opaque white to transparent over 1 second via OnColorUpdate,
			// then calls StartOpening.
			iTween.ValueTo(base.gameObject, iTween.Hash("from", new Color(1f, 1f, 1f, 1f), "to", new Color(1f, 1f, 1f, 0), "onupdate", "OnColorUpdate", "time", 1, "oncomplete", "StartOpening"));
		}
	}

	public void StartOpening() {
		GameManager.Sound.PlayBGM(Musics.bgm_telop);
		Alert.gameObject.SetActive(false);
		Content.gameObject.SetActive(false);
		Opening.gameObject.SetActive(true);
		// The caption starts 700 units below centre and scrolls linearly to y 700 over 20 seconds,
		// then OnOpeningCompleted fires on this object.
		Text.transform.localPosition = Vector3.down * 700f;
		iTween.MoveTo(Text, iTween.Hash("y", 700, 
		                                "islocal", true, 
		                                "time", 20, 
		                                "easetype", iTween.EaseType.linear, 
		                                "oncomplete", "OnOpeningCompleted", 
		                                "oncompletetarget", gameObject));
	}
	
	void OnOpeningCompleted() {
		// The flag is set before GameStart so the opening plays only once per save.
		PlayerPrefs.SetInt("GamePlayFlag", 1);
		GameStart();
	}
	
	public void OnColorUpdate(Color color) {
		// Includes inactive children so hidden alert parts also take the colour.
		tk2dBaseSprite[] sprites = Alert.GetComponentsInChildren<tk2dBaseSprite>(true);
		foreach(var sprite in sprites) {
			sprite.color = color;
		}
		
		tk2dTextMesh[] texts = Alert.GetComponentsInChildren<tk2dTextMesh>(true);
		foreach(var textMesh in texts) {
			textMesh.color = color;
		}
	}

	protected override void OnPanelHided ()
	{
	}
	
	public void Setting() {
		// Hiding TitleButton marks the settings panel as opened from the title, so its music
		// toggle restarts the title BGM.
		Singleton<GUIGroup>.Instance.Setting.TitleButton.SetActive(false);
		Singleton<GUIGroup>.Instance.Setting.Show();
	}
	
	public void Edges() {
		Native.ShowEDGESApps();
	}
	
	public void Review(){
		Singleton<AchivementController>.Instance.Unlock("ACHIEVEMENT_ID_13");
		Native.GoReview();
	}
	
	public void MoreGame() {
		AppCCloudService.CallWebActivity();
	}

	public void NewApps() {
		Application.OpenURL( "https://play.google.com/store/apps/details?id=com.example.bricks" );
	}

	public void LinkJusou2() {
		Application.OpenURL( "https://play.google.com/store/apps/details?id=com.example.horror2" );
	}
	
	public void ShowAchivements() {
		// The achievements list opens only from the sign-in callback.
		GameManager.Service.GooglePlus.SignIn(delegate() {
			GameManager.Service.GooglePlus.ShowAchievements();
		});
	}

	public void OpenUrl(Button button) {
		// Picks the link by the button's GameObject name; any other name does nothing.
		switch(button.name) {
		case "nuko":
			Application.OpenURL("http://stamp.example/");
			break;
		case "treasure":
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.treasure");
			break;
		}
	}

	private void EdgesApp() {
		Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000&hl=ja");
	}
}
