/*
 * Keeps a bounded, timestamped message history, echoing each message to the Unity log. When
 * display is true, the history is drawn as one label pinned to the bottom-left of the screen.
 * Display only records messages. DisplayAll draws with GUILayout, so it belongs in an OnGUI call.
 */
using UnityEngine;
using System.Collections;


public class NicoNicoMessageDisplayer {
	// ============================================================
	// Variables
	// ============================================================

	/**< \~english TRUE if a message can be displayed. */
	/**< \~japanese TRUE のときメッセージを表示できる*/
	public bool display;							
	
	private int maxMessageLine;
	private int fontSize;
	private ArrayList messageLines;
	private GUIStyle style = null;
	
	// ============================================================
	// Constructor
	// ============================================================

	public NicoNicoMessageDisplayer( int maxMessageLine, int fontSize )
	{
		this.maxMessageLine = maxMessageLine;
		this.fontSize = fontSize;
		
		messageLines = new ArrayList();	
		display = false;
	}
	
	// ============================================================
	// Public functions
	// ============================================================
	
	public void Display( string message )
	{
		// Drops the oldest line once the cap is reached. With maxMessageLine 3, after four calls
		// only messages two to four remain.
		if( messageLines.Count >= maxMessageLine ){
			messageLines.RemoveAt( 0 );
		}
		
		// The timestamp uses local time as month/day hour:minute:second, for example 03/07
		// 14:05:09.
		messageLines.Add( System.DateTime.Now.ToString("MM/dd HH:mm:ss")+" "+message );
		
		Debug.Log( message );
	}
	
	public void DisplayAll()
	{
		if( !display )return; 
		if( messageLines.Count==0 )return;
	
		// The style is built lazily on the first draw that has lines and is reused afterwards, so
		// fontSize changes after that have no effect.
		if (style == null) {
			style = new GUIStyle( "button" );
			style.fontSize = fontSize;
			style.alignment = TextAnchor.LowerLeft;
		}
		
		GUILayout.BeginArea(new Rect(0,0,Screen.width,Screen.height));
		GUILayout.BeginVertical(); // 垂直方向ボックスの開始
		
		// The flexible space takes up the remaining height, pushing the label to the bottom of the
		// full-screen area.
		GUILayout.FlexibleSpace(); // 自動の余白
		string messages = string.Empty;
		foreach( string message in messageLines ) {
			if( messages.Length != 0 ) {
				messages += "\n";
			}
			messages += message;
		}
		
		GUILayout.Label( messages, style);
		
		GUILayout.EndVertical(); // 垂直方向ボックスの終了			
		GUILayout.EndArea(); // 画面全体のボックスの終了
	}	
}
