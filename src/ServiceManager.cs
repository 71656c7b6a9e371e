/*
 * Draws a draggable debug window for online services inside the Debuger panel and holds the
 * service objects. Awake builds the Android versions of some services and starts two of them.
 * Saving passes through to SaveData, and saved values are read and written by key.
 */
using System;
using UnityEngine;



public class ServiceManager : SaveLoadMonoBehaviour
{
	Debuger d;
	Rect rect;
	
	
	/// <summary>
	/// The debugger's panel rectangle is used only on the first call. After that the rectangle
	/// returned by GUI.Window is kept, so the window stays where it was dragged.
	/// </summary>
	void OnGUICallback(Debuger d)
	{
		if (this.d ==null)
		{
			rect = d.PanelRect;
		}
		this.d = d;
		// The window id is this object's index among the debugger's children, the same index
		// CloseWindows receives.
		rect = GUI.Window(d.Children.IndexOf(gameObject), rect,  DrawWindow, "Service Debuger");
		
		
	}
	public void DrawWindow(int windowID)
	{	
		var size	= new Vector3(120, 30);			
		var x = 10f;
		var x2 = 150f;
		if(GUI.Button(new Rect(2, 2, 30, 30), "X" ))
		{
			d.CloseWindows( d.Children.IndexOf(gameObject));					
		}
		
	
		
		if( GUI.Button(new Rect(x, 50, size.x, size.y),
		               "GetProfile" ))
		{
			
		}
		
		if( GUI.Button(new Rect(x2, 50, size.x, size.y),
		               "Twreeter Post" ))
		{
			
		}
		
		if( GUI.Button(new Rect(x, 100, size.x, size.y),
		               "Line Post" ))
		{
			
		}
		
		if( GUI.Button(new Rect(x2, 100, size.x, size.y),
		               "Google Post" ))
		{
			
		}
		
		if( GUI.Button(new Rect(x, 150, size.x, size.y),
		               "Daily Present" ))
		{
			DailyPresent.GetDailyPresent();
		}
		
		if( GUI.Button(new Rect(x2, 150, size.x, size.y),
		               "Ranking" ))
		{
			Singleton<GUIGroup>.Instance.Ranking.gameObject.SetActive(true);
			Singleton<GUIGroup>.Instance.Ranking.ShowRanking();
		}
		
		// A drag area much larger than the window lets it be dragged from any point not covered by
		// a button.
		GUI.DragWindow(new Rect(0, 0, 10000, 2000));
		             
	}
	
	public DailyPresentService DailyPresent;
	public DeliveryService Delivery;
	public RankingService Ranking;
	
	public FacbookService Facbook;
	public TwitterService Twitter;
	public LineService Line;
	public GooglePlusService GooglePlus;
	public GameCenterService GameCenter;
	
	public AchievementService Achievement;
	
	public const string Server = "http://services.example";
	
	
	/// <summary>
	/// Four services get Android versions here, but only Facbook and GooglePlus are initialised.
	/// </summary>
	void Awake ()
	{
		Facbook = new FacbookServiceForAndroid();
		GooglePlus = new GooglePlusServiceForAndroid();
		GameCenter = new GameCenterServiceForAndroid();
        Achievement = new AchievementWithGooglePlus();
		
		Facbook.Initization();
		GooglePlus.Initization();
		
	}
	
	void OnApplicationPause1(bool pause)
	{
		if (pause)
		{
			
		}
	}
	
	
	

	#region SaveLoadMonoBehaviour
	
	public override void Save (bool commit)
	{		
		// Nothing is written unless commit is true.
		if( commit )
		{
			this.SaveData();			
		}
	}
	
	public override void Load ()
	{
    }

    public T GetSaveData<T>(string key, T defaultValue)
    {
        return this.GetData<T>(key, defaultValue);
    }

    public void SetSaveData(string key, System.Object value)
    {
        this.SetData(key, value);
    }
	#endregion
}
