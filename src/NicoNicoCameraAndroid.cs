/**
 * AVCaptureSession　を管理するクラス
 * iOS6、Androidには対応
 * iOS7 以降はNiconiPublisher で 管理するので使わないこと
 */

using UnityEngine;

/// <summary>
/// Wraps one Java camera object handed over by the SDK. Most members forward through JNI to a
/// same-named Java method. Start/stop, recording state, mute and texture are handled locally and
/// never reach Java.
/// </summary>
class NicoNicoCameraAndroid : NicoNicoCamera
{
	// ============================================================
	// Fundamental operations
	// ============================================================
	
	private AndroidJavaObject cameraObject;
	
	/// <summary>
	/// The reference is stored without a null check, and every forwarding member later calls into
	/// it. A null argument only fails on first use.
	/// </summary>
	public NicoNicoCameraAndroid( AndroidJavaObject javaObject ) {
		cameraObject = javaObject;
	}
	
	public override bool IsRunning
	{
		get
		{
			return cameraObject.Call <bool>( "isRunning" );
		}
	}
	
	/// <summary>
	/// Only logs a warning. On Android the session is driven by the native SDK, so nothing is
	/// started or stopped here.
	/// </summary>
	public override void StartSession()
	{
		Debug.LogWarning("Camera.StartSession is not supported for Android");
	}
	
	public override void StopSession()
	{
		Debug.LogWarning("Camera.StopSession is not supported for Android");
	}
	
	// ============================================================
	// Video recording
	// ============================================================

	public override bool IsRecording {
		// Hard-coded to false with a warning on every read. Callers cannot use it to detect
		// recording on Android.
		get {
			Debug.LogWarning("Camera.IsRecording always returns false on Android.");
			return false;
		}
	}
	
	public override bool IsVideoRecordingSupported {
		get {
			return cameraObject.Call <bool>( "isVideoRecordingSupported" );
		}
	}

	public override int FramesPerSecond {
		get {
			return cameraObject.Call <int>( "getFramesPerSecond" );
		}
		set {
			cameraObject.Call( "setFramesPerSecond", new object[] { value } );
		}
	}
	
	// ============================================================
	// Audio recording
	// ============================================================

	public override bool IsAudioRecordingSupported
	{
		get {
			return cameraObject.Call <bool>( "isAudioRecordingSupported" );
		}
	}
	
	public override float MicrophoneGain
	{
		get {
			return cameraObject.Call <float>( "getMicrophoneGain" );
		}
		set {
			cameraObject.Call( "setMicrophoneGain", new object[] { value } );
		}
	}

	/// <summary>
	/// No native call is made: the getter always reports false and the setter discards the value.
	/// </summary>
	public override bool IsMicrophoneMuted
	{
		get {
			return false;
		}
		set {
		}
	}
	
	public override bool IsAudioOnly
	{
		get {
			return cameraObject.Call <bool>( "isAudioOnly" );
		}
		set {
			cameraObject.Call( "setAudioOnly", new object[] { value } );
		}
	}

	// ============================================================
	// Preview window
	// ============================================================

	public override bool IsPreviewVisible {
		get {
			return cameraObject.Call <bool>( "isPreviewVisible" );
		}
		set {
			cameraObject.Call( "setPreviewVisible", new object[] { value } );
		}
	}

	/// <summary>
	/// Converts by enum ordinal in both directions: TopLeft 0, TopRight 1, BottomLeft 2,
	/// BottomRight 3. Reordering PreviewGravity changes what Java receives, and an unexpected int
	/// from Java becomes an undeclared enum value.
	/// </summary>
	public override PreviewGravity CameraPreviewGravity {
		get {
			return (PreviewGravity)cameraObject.Call <int>( "getPreviewGravity" );
		}
		set {
			cameraObject.Call( "setPreviewGravity", new object[] { (int)value } );
		}
	}

	public override float PreviewMargin {
		get {
			return cameraObject.Call <float>( "getPreviewMargin" );
		}
		set {
			cameraObject.Call( "setPreviewMargin", new object[] { value } );
		}
	}
	
	/// <summary>
	/// Values go to Java unchanged, including the base class's PreviewPositionNegative marker
	/// (float.MinValue). The Java side interprets it.
	/// </summary>
	public override float PreviewPositionX {
		get {
			return cameraObject.Call <float>( "getPreviewPositionX" );
		}
		set {
			cameraObject.Call( "setPreviewPositionX", new object[] { value } );
		}
	}
	
	public override float PreviewPositionY {
		get {
			return cameraObject.Call <float>( "getPreviewPositionY" );
		}
		set {
			cameraObject.Call( "setPreviewPositionY", new object[] { value } );
		}
	}
	
	public override float PreviewWidth {
		set {
			cameraObject.Call( "setPreviewWidth", new object[] { value } );
		}
		get {
			return cameraObject.Call <float>( "getPreviewWidth" );
		}
	}
	
	public override float PreviewHeight {
		get {
			return cameraObject.Call <float>( "getPreviewHeight" );
		}			
		set {
			cameraObject.Call( "setPreviewHeight", new object[] { value } );
		}
	}
	
	public override float PreviewBorderWidth {
		get {
			return cameraObject.Call <float>( "getPreviewBorderWidth" );
		}
		set {
			cameraObject.Call( "setPreviewBorderWidth", new object[] { value } );
		}
	}	
	
	public override Color PreviewBorderColor {
		get {
			// Java returns one packed ARGB int. Each byte is shifted down and masked with 0xff, so
			// sign extension from the shift is discarded. For example, 0x80FF0000 gives a=128,
			// r=255, g=0, b=0, which becomes Color(1, 0, 0, 0.502).
			int val = cameraObject.Call <int>( "getPreviewBorderColor" ); 
			int a = 0xff & (val >> 24);
			int r = 0xff & (val >> 16);
			int g = 0xff & (val >>  8);
			int b = 0xff & (val >>  0);
			return new Color(r/255.0f, g/255.0f, b/255.0f, a/255.0f);
		}
		set {
			// Each 0..1 channel is scaled to 0..255 and truncated, so 0.5 becomes 127. The
			// channels are sent as four separate ints, in alpha, red, green, blue order.
			cameraObject.Call( "setPreviewBorderColor", new object[] 
				{ (int)(value.a*255), (int)(value.r*255), (int)(value.g*255), (int)(value.b*255) } 
			); 
		}
	}

	/// <summary>
	/// Only logs a warning, and the texture is not kept. The property has no getter.
	/// </summary>
	public override Texture2D PreviewTextureId {
		set {
			Debug.LogWarning("Camera.PreviewTextureId is not supported for Android");
		}
	}

	/// <summary>
	/// Answers with the native support flags rather than a separate permission query. Both checks
	/// cost one JNI call each.
	/// </summary>
	public override bool CheckCameraRecordingPermission()
	{
		return IsVideoRecordingSupported;
	}

	public override bool CheckMicrophoneRecordingPermission()
	{
		return IsAudioRecordingSupported;
	}	
}
