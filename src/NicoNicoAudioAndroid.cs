using UnityEngine;

/**
 * スピーカーからの音声を取得するクラス
 * シーン上のAudioListenerを自動的に取得する。 
 * @note このクラスを使うには Window ＞ AudioMixer で ミキサーを作成して、Children にExportedSnapshot1 を含めなければならない。
 * すでに AudioMixer である brankAudioMixer というデフォルトのミキサーを作成してもよい。 
 * @images html ExportedSnapshot1.png
 * @images html NicoNicoAudioAndroid.png
 * @note 現時点では PCM 形式で音声を取得する。
 */
public class NicoNicoAudioAndroid : MonoBehaviour
{
	/**
	 * アクティブのときスピーカーの音を取得する。
	 **/
	public bool active = false;
	
	private int channels;
	private float[][] audioData;
	
	private void Start()
	{
		// モノラル、ステレオを判定　4.0 はサポートしない
		channels = AudioSettings.speakerMode == AudioSpeakerMode.Stereo ? 2 : 1;
		audioData = new float[2][];
	}
	
	private void Update()
	{
		if( !active )return;
		
		int samples = unityWrapper.Call <int>( "getNumberOfRequiredAudioSamples", new object[] { Time.deltaTime } );
		if( samples == 0 )return;

		for (int i = 0; i < channels; i++) 
		{
			audioData[i] = new float[samples];
			AudioListener.GetOutputData( audioData[i], i );
		}
		
		unityWrapper.Call( "onUpdateAudioData", new object[] { audioData[0], audioData[1] } );
	}

	private AndroidJavaObject wrapper;
	private AndroidJavaObject unityWrapper {
		get {
			if( wrapper == null ) {
				var unityWrapperClass = new AndroidJavaClass("jp.nicovideo.android.sdk.bindings.unity.UnityWrapper");
				wrapper = unityWrapperClass.CallStatic <AndroidJavaObject> ("getSharedInstance");
			}
			return wrapper;
		}
	}
}
