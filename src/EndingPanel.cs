/*
 * Ending screen logic. On Start it fills the share message with the completion percentage. It
 * unlocks an achievement when every key of an enum-named PlayerPrefs group sums to that group's
 * key count. Its button handlers return to the title or share the result. Completion is the sum of
 * the stored ints for the CompletedKeys names divided by their count, and GetBBD recomputes it
 * each time a message is built.
 */
using System;
using UnityEngine;

public class EndingPanel : MonoBehaviour
{
	public bool IsLock;
	public UILabel ShareMessage;

	public Texture2D texture;

	public void GoReview()
	{
		Native.GoReview();
	}

	public void Start()
	{
		ShareMessage.text = Localize.Format(Strings.SNSShare,GetBBD());
		
		int value = 0;
		string[] Keys = Enum.GetNames(typeof(CompletedKeys));
		foreach(string key in Keys)
		{
			value += PlayerPrefs.GetInt(key,0);
		}
		
		// The ratio is the mean of the stored values. With four keys where three hold 1, value is
		// 3 and the ratio is 0.75, so nothing unlocks. With no enum names the division is 0/0,
		// giving NaN, which never equals 1.
		float seikaiRitsu = (float) value/Keys.Length;
		
		if(seikaiRitsu == 1.0f)
		{
			Singleton<AchivementController>.Instance.Unlock("YOUR_ACHIEVEMENT_ID_ALL_COMPLETED");
		}
		
		value = 0;
		Keys = Enum.GetNames(typeof(CompletedTextKeys));
		foreach(string key in Keys)
		{
			value += PlayerPrefs.GetInt(key,0);
		}
		
		seikaiRitsu = (float) value/Keys.Length;
		
		if(seikaiRitsu == 1.0f)
		{
			Singleton<AchivementController>.Instance.Unlock("YOUR_ACHIEVEMENT_ID_ALL_TEXTS");
		}
		
		value = 0;
		Keys = Enum.GetNames(typeof(CompletedCoinKeys));
		foreach(string key in Keys)
		{
			value += PlayerPrefs.GetInt(key,0);
		}
		
		seikaiRitsu = (float) value/Keys.Length;
		
		if(seikaiRitsu == 1.0f)
		{
			Singleton<AchivementController>.Instance.Unlock("YOUR_ACHIEVEMENT_ID_ALL_COINS");
		}
	}

	public void GoTitle()
	{
		if(!IsLock)
		{
			// IsLock stops repeated taps from starting a second fade, and nothing in this class
			// clears it.
			IsLock = true;
			Singleton<GUIGroup>.Instance.Fade(
				()=>
				{
					// Inside the first Fade callback: records the clear flag, persists PlayerPrefs
					// and reinitializes the game.
					PlayerPrefs.SetInt("GameCleared",1);
					PlayerPrefs.Save();
					GameController.Instance.GameInitialize();
				},
				()=>
				{
				}
			);
		}
	}

	public void Facebook()
	{
		GameManager.Service.Facbook.PostToWall(
			"https://play.google.com/store/apps/details?id=com.example.horror",//url
			Localize.Format(Strings.AppName),//title
			Localize.Format(Strings.SNSMessageClear,GetBBD(),Localize.Format(Strings.Store)),//message
			"https://images.example/app_icon.png"
			);

		Singleton<AchivementController>.Instance.Unlock("YOUR_ACHIEVEMENT_ID_SHARE");
	}

	public void Twitter()
	{
		Singleton<AchivementController>.Instance.Unlock("YOUR_ACHIEVEMENT_ID_SHARE");
		// The texture is JPG-encoded and passed as Base64 text alongside the localized clear
		// message.
		SocialService.PostImageWithMessage(
			SocialTypes.Twitter,
			Convert.ToBase64String(texture.EncodeToJPG()),
			Localize.Format(Strings.SNSMessageClear,GetBBD(),Localize.Format(Strings.Store))
		);
	}
	
	public void Line()
	{
		
		LineService.PostToWall(
			Localize.Format(Strings.SNSMessageClear,GetBBD(),Localize.Format(Strings.Store))
		);
		Singleton<AchivementController>.Instance.Unlock("YOUR_ACHIEVEMENT_ID_SHARE");
	}

	public void WhatsApp()
	{
		WhatsAppService.PostToWall(
			Localize.Format(Strings.SNSMessageClear,GetBBD(),Localize.Format(Strings.Store))
		);
		Singleton<AchivementController>.Instance.Unlock("YOUR_ACHIEVEMENT_ID_SHARE");
	}
	
	public void Share()
	{
		Native.showActivityView(
				Localize.Format(Strings.SNSMessageClear,GetBBD(),Localize.Format(Strings.Store)),
				Convert.ToBase64String(texture.EncodeToJPG()));
	}
	
	public string GetBBD()
	{
		int value = 0;
		string[] Keys = Enum.GetNames(typeof(CompletedKeys));
		foreach(string key in Keys)
		{
			value += PlayerPrefs.GetInt(key,0);
		}
		// Format "0%" multiplies by 100 and rounds, so 0.754 becomes "75%" and 2/3 becomes "67%".
		return (((float) value/Keys.Length)).ToString("0%");
	}

	public void OpenJusou0()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.horror2");
	}

	public void OpenNumber()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.number");
	}

	public void OpenZombie()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.zombiepop");
	}
}
