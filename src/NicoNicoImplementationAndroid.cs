/*
 * Starts the native SDK on the Android UI thread and blocks the caller until it has finished, then
 * forwards every operation to a shared Java wrapper through JNI. Complex arguments such as tags
 * and titles are packed into JSON strings. The camera wrapper is created during construction. The
 * publisher exists only between ReadyForPublishing and FinishPublishing. Unity lifecycle and draw
 * events are relayed to Java when a wrapper instance is returned.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Threading;
using NicoNicoNative;
using NicoNicoMiniJSON;

/**
 * Androidの実装
 * NicoNico.cs を参照すること
 */
public class NicoNicoImplementationAndroid : NicoNico.Implementation
{
	private NicoNicoCameraAndroid camera;
	private NicoNicoPublisherAndroid publisher;
	
	/// <summary>
	/// Signals across threads: the constructor waits on it, and the UI-thread delegate sets it once
	/// the camera is built.
	/// </summary>
	private AutoResetEvent waitForInitializeComplete;
	
	public NicoNicoImplementationAndroid( string clientId, string clientSecret, NicoNico.ConfigurationMode configurationMode ) 
	{
		// Resources.Load yields null when no asset of that name exists. The Unity object then
		// tests false and featuresJSON stays null.
		NicoNicoFeatures config = (NicoNicoFeatures)Resources.Load( "NicoNicoFeatures" );
		
		string featuresJSON = null;
		if (config) {
			featuresJSON = config.ToJSON();
		}

		int sampleRate = AudioSettings.outputSampleRate;
		// Only Mono maps to 1. Every other speaker mode, including surround, is reported as 2
		// channels.
		int channelCount = AudioSettings.speakerMode == AudioSpeakerMode.Mono ? 1 : 2;
		
		// wait until complete to initialize niconico sdk
		waitForInitializeComplete = new AutoResetEvent(false);

		// The delegate runs later on the Android UI thread. The constructor must be called from
		// another thread, because WaitOne below blocks until this delegate signals.
		RunOnUIThread(delegate {
			Debug.Log("init niconicosdk");
			AndroidJavaObject javaConfigurationMode = null;
			
			// Any mode other than Debug or Release leaves javaConfigurationMode null, and null is
			// passed to Java.
			switch( configurationMode ) {
			case NicoNico.ConfigurationMode.Debug:
				javaConfigurationMode = new AndroidJavaClass("jp.nicovideo.android.sdk.NicoNico$ConfigurationMode").GetStatic <AndroidJavaObject>( "Debug" );
				break;			
			case NicoNico.ConfigurationMode.Release:
				javaConfigurationMode = new AndroidJavaClass("jp.nicovideo.android.sdk.NicoNico$ConfigurationMode").GetStatic <AndroidJavaObject>( "Release" );
				break;
			}
			
			string frameworkVersion = "5.0";

			unityWrapper.Call("initNicoNicoSdk", new object[] { 
				currentActivity, clientId, clientSecret, javaConfigurationMode, featuresJSON, frameworkVersion, 
				Screen.width, Screen.height, sampleRate, channelCount 
			});
			
			AndroidJavaObject cameraObject = unityWrapper.Call <AndroidJavaObject>( "getCameraWrapper" );		
			camera = new NicoNicoCameraAndroid( cameraObject );	
			
			// The event is set after camera is assigned, so Camera is non-null once the
			// constructor returns.
			waitForInitializeComplete.Set();
			Debug.Log("finish init");
		});
		waitForInitializeComplete.WaitOne();
	}
	
	public override NicoNicoCamera Camera {
		get { 
			return camera; 
		}
	}
	
	public override NicoNicoPublisher Publisher {
		get {
			return publisher;
		}
	}
	
	public override bool ShowUploadView( NicoNico.VideoCategory category, string title, string description, 
	                            List<string> editableTags, List<string> uneditableTags )
	{
		Debug.LogWarning("UploadView is not supported for Android");
		return false;
	}
	
	/// <summary>
	/// SetupVideo runs first so Java gets an onEndDraw before the view opens. A null tag list is
	/// replaced by an empty one so the JSON always carries an array.
	/// </summary>
	public override bool ShowPublishView( string title, string description, List<string> uneditableTags ) 
	{
		SetupVideo();
		
		var dict = new Dictionary<string,object>();
		
		dict.Add("title", title);
		dict.Add("description", description);
		if (uneditableTags != null) {
			dict.Add("uneditableTags", uneditableTags);
		} else {
			dict.Add("uneditableTags", new List<string>() );
		}

		string json = Json.Serialize( dict );
		return unityWrapper.Call<bool>( "showPublishView", new object[] { json } ); 
	}
	
	public override bool ShowPublishMenu() {
		return unityWrapper.Call<bool>( "showPublishMenu" ); 
	}
	
	/// <summary>
	/// The defaults serialize as empty strings and empty arrays. For example, calling with no
	/// arguments sends four keys: two empty lists and two empty strings.
	/// </summary>
	public override bool ShowPortalView( List<string> pickupContents = null, string title = "", 
                                            string description = "", List<string> uneditableTags = null ) 
	{
		SetupVideo();
		
		var dict = new Dictionary<string,object>();

		if (pickupContents != null) {
			dict.Add("pickupContents", pickupContents);
		} else {
			dict.Add("pickupContents", new List<string>() );
		}
		
		dict.Add("title", title);
		dict.Add("description", description);
		if (uneditableTags != null) {
			dict.Add("uneditableTags", uneditableTags);
		} else {
			dict.Add("uneditableTags", new List<string>() );
		}
		
		string json = Json.Serialize( dict );
		return unityWrapper.Call <bool>( "showPortalView", new object[] { json } ); 
	}
	
	public static bool CanBeEnabled()
	{
		var nicoNicoClass = new AndroidJavaClass("jp.nicovideo.android.sdk.NicoNico");
		return nicoNicoClass.CallStatic<bool>( "isEnabled" );
	}
	
	public override string Version {
		get {
			return unityWrapper.Call <string>( "getVersion" ); 
		}
	}
	
	public override bool IsEnabled {
		get {
			return CanBeEnabled();	
		}
	}
	
	public override bool IsViewVisible {
		get {
			return unityWrapper.Call <bool>( "isViewVisible" ); 
		}
	}
	
	public override bool IsChildViewVisible {
		get {
			return unityWrapper.Call <bool>( "isChildViewVisible" ); 
		}
	}
	
	public override void StartRecording() {
		Debug.LogWarning("Recording is not supported for Android");
	}
	public override void StopRecording() {
		Debug.LogWarning("Recording is not supported for Android");
	}
	public override void PauseRecording() {
		Debug.LogWarning("Recording is not supported for Android");
	}
	public override void ResumeRecording() {
		Debug.LogWarning("Recording is not supported for Android");
	}
	
	public override int FramesPerSecond {
		get { 
			return unityWrapper.Call <int>( "getFramesPerSecond" ); 
		}
		set { 
			unityWrapper.Call( "setFramesPerSecond", new object[] { value } ); 
		}
	}
	
	public override void Authenticate() {
		unityWrapper.Call( "authenticate" ); 
	}

	public override void DestroySession()
	{
		unityWrapper.Call( "destroySession" ); 
	}

	/// <summary>
	/// Returns null for a null or empty string, and for JSON that is not an object. Only a parsed
	/// dictionary reaches the User constructor.
	/// </summary>
	public override NicoNico.User CurrentUser {
		get {
			string json = unityWrapper.Call<string>( "getCurrentUser" );
			if (json != null && json.Length > 0) {
				Dictionary<string,object> dict = Json.Deserialize( json ) as Dictionary<string,object>;
				if (dict != null) {			
					return new NicoNico.User( dict );
				}
			}
			return null;
		}
	}

	/// <summary>
	/// The publisher is created only when Java returns a publish wrapper; otherwise publisher keeps
	/// its previous value.
	/// </summary>
	public override void ReadyForPublishing( NicoNicoPublisher.Program program )
	{
		AndroidJavaObject publishObject = unityWrapper.Call <AndroidJavaObject>( "getPublishWrapper" );
		if (publishObject != null) {
			publisher = new NicoNicoPublisherAndroid( program, publishObject );
		}
	}
	
	
	public override void UpdateProgramStatistics( NicoNicoPublisher.Program.Statistics statistics )
	{
		// Requires a prior successful ReadyForPublishing, because publisher is dereferenced
		// without a check.
		publisher.PublishProgram.ProgramStatistics = statistics;
	}

	public override void FinishPublishing()
	{
		publisher = null;
	}
	
	// ============================================================
	// UnityPlayer operations
	// ============================================================
	
	public override void OnEndDraw()
	{
		// The property fetches the shared instance anew on every access, so this check tests
		// Java's current return value.
		if (unityWrapper != null) {
			unityWrapper.Call( "onEndDraw" );
		}
	}
	
	// ----------------------------------------
	// Lifecycle operations
	// ----------------------------------------

	private void SetupVideo()
	{
		OnEndDraw();
	}

	public override void OnPause()
	{
		if (unityWrapper != null) {
			unityWrapper.Call( "onPause" );
		}
	}
	
	public override void OnResume()
	{
		if (unityWrapper != null) {
			unityWrapper.Call( "onResume" );
		}
	}
	
	public override void OnScreenSizeChange( int width, int height ) 
	{
		if (unityWrapper != null) {
			unityWrapper.Call( "onScreenSizeChange", new object[] { width, height } );
		}
	}

	// ============================================================
	// JNI
	// ============================================================

	private AndroidJavaObject currentActivity {
		get {
			var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			return unityPlayer.GetStatic <AndroidJavaObject>( "currentActivity" );
		}
	}
	
	/// <summary>
	/// Nothing is cached: each access creates an AndroidJavaClass and makes a static JNI call.
	/// </summary>
	private AndroidJavaObject unityWrapper {
		get {
			var unityWrapperClass = new AndroidJavaClass("jp.nicovideo.android.sdk.bindings.unity.UnityWrapper");
			return unityWrapperClass.CallStatic <AndroidJavaObject> ("getSharedInstance");
		}
	}
	
	private void RunOnUIThread( System.Action runnable )
	{
		// Wraps the delegate in an AndroidJavaRunnable so Java can post it to the activity's UI
		// thread queue.
		currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(runnable));
	}
}
