using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using NicoNicoMiniJSON;

// Unity Plugin NicoNico SDK(Android).
// 現在は Android のみサポート
#pragma warning disable 0414
public partial class NicoNico : MonoBehaviour {

	static private System.Object	lockObject	= new System.Object();
	static private NicoNico			instance	= null;
	static public  NicoNico			SharedInstance {
		get {
			lock(lockObject){
				if(instance == null){
					instance = FindObjectOfType(typeof(NicoNico)) as NicoNico;
					if(instance == null){
						bool	sceneHasNicoNico	= true;
    					// リリース後もエディタで実行中の活動停止されるたびに NicionicoSDK が生成されて
						// 生成作業で ANRが発生するため、実行中のみインスタンス生成するよう挙動を変更。
						if (Application.isEditor && !Application.isPlaying){
    						sceneHasNicoNico = false;
						}
						
						if (sceneHasNicoNico){
							GameObject singleton = new GameObject ("NicoNico");
							instance = singleton.AddComponent<NicoNico> ();
						}
					}
				}
    			return instance;
			}
		}
	}

	// OAuth 認証関連
	[Header("NicoNico OAuth")]				// Inspectorで表示されるヘッダー部分
	public string clientId;					// niconicoプラットフォームから降りてくるアプリケーションID
	public string clientSecret;				// niconicoプラットフォームから降りてくるシークレットキー
	[Space(10)]								// 10px空白
	public ConfigurationMode configurationMode;	// 開発/リリースモードの切り替え

	/// @cond
	public enum ConfigurationMode : int {
		Debug,
		Release
	}
	/// @endcond

	// ビジネスロジック
	private Implementation implementation;

	// GC避けバッファ
	Coroutine	renderCoroutine		= null;
	int			previousWidth		= 0;
	int			previousHeight		= 0;

	// プロパティー
	/// 録画・放送カメラ
	/// @see NicoNicoCamera
	public NicoNicoCamera		Camera					{ get { return implementation.Camera; }}
	/// 放送管理
	/// @see NicoNicoPublisher
	public NicoNicoPublisher	Publisher				{ get { return implementation.Publisher; }}
	/// 動画のフレームレート設定
	/// @note 30 FPS までがサポートされています
	public int					FramesPerSecond			{ get { return implementation.FramesPerSecond; } set { implementation.FramesPerSecond = value; } }
	/// プラグインのバージョン
	public string				Version					{ get { return implementation.Version; }}
	/// プラグインが使用され利用可能かどうか
	public bool					IsEnabled				{ get { return implementation.IsEnabled; }}
	/// 投稿ポータルビューが表示されているかどうか
	public bool					IsViewVisible			{ get { return implementation.IsViewVisible; }}
	/// MyPageやプロフィールビューが表示されているかどうか
	public bool					IsChildViewVisible		{ get { return implementation.IsChildViewVisible; }}
	/// ユーザー情報
	/// @see User
	public User					CurrentUser				{ get { return implementation.CurrentUser; }}

	// イベントハンドラ
	#region --------------- EventHandler ---------------
	/// 独自エラーが発生した時
	/// @param[out] domain 発生した独自エラーのドメイン
	/// @param[out] code 発生した時のエラーコード
	/// @param[out] description エラーの説明
	/// @param[out] reason エラー理由など補足の説明
	public delegate void FailedErrorDelegate(string domain, int code, string description, string reason);
	
	/// 投稿ポータル表示前
	public delegate void WillOpenViewDelegate();
	/// 投稿ポータル表示後
	public delegate void OpenedViewDelegate();
	/// 投稿ポータル非表示前
	public delegate void WillCloseViewDelegate();
	/// 投稿ポータル非表示後
	public delegate void ClosedViewDelegate();
	
	/// マイページやプロフィールページ表示前
	public delegate void WillOpenChildViewDelegate();
	/// マイページやプロフィールページ表示後
	public delegate void OpenedChildViewDelegate();
	/// マイページやプロフィールページ表示が大きさが変わる前
	public delegate void WillChangeSizeChildViewDelegate(Rect toFrame);
	/// マイページやプロフィールページ表示が大きさが変わった後
	public delegate void ChangedSizeChildViewDelegate(Rect fromFrame);
	/// マイページやプロフィールページ非表示前
	public delegate void WillCloseChildViewDelegate();
	/// マイページやプロフィールページ非表示後
	public delegate void ClosedChildViewDelegate();
	
	/// 録画開始後
	public delegate void StartedRecordingDelegate();
	/// 録画終了後
	public delegate void StoppedRecordingDelegate();
	/// 録画中断後
	public delegate void PausedRecordingDelegate();
	/// 録画再開後
	public delegate void ResumedRecordingDelegate();
	
	/// アップロード開始後
	public delegate void StartedUploadingDelegate();
	/// アップロード成功後
	/// @param[out] videoId 動画ID
	/// @param[out] url 動画URL
	public delegate void FinishedUploadingDelegate(string videoId, string url);
	/// アップロード進捗中
	/// @param[out] progress 進捗状態 1.0で100%
	public delegate void ProgressUploadingDelegate(float progress);
	
	/// 番組予約完了時
	/// @param[out] publisher 番組公開ハンドラー
	public delegate void ReadyForPublishingDelegate(NicoNicoPublisher publisher);
	/// 番組公開開始後
	public delegate void StartedPublishingDelegate();
	/// 番組公開終了後
	public delegate void StoppedPublishingDelegate();
	/// 番組公開中断後
	public delegate void PausedPublishingDelegate();
	/// 番組公開待ち開始後
	public delegate void BeginWaitingForPublishingDelegate();
	/// 統計情報更新
	/// @param[out] statistics 統計情報
	public delegate void UpdateProgramStatisticsDelegate(NicoNicoPublisher.Program.Statistics statistics);
	/// 経過時間を更新時
	/// @param[out] elapsedTime 番組公開開始からの経過時間
	/// @param[out] remainingTime 番組公開終了時刻までの残り時間
	public delegate void UpdatePublishTimesDelegate(float elapsedTime, float remainingTime);
	/// 番組が受信した時
	/// @param[out] comment 受診したコメント情報
	public delegate void ReceivedCommentInPublishingDelegate(NicoNicoPublisher.Comment comment);
	/// 接続断が発生して、再接続に成功した時
	/// @param[out] comment 再接続中に受診したコメント情報
	public delegate void ReceivedCommentWhileDisconnectedInPublishingDelegate(NicoNicoPublisher.Comment comment);
	/// 運営コメント投稿に成功した時
	public delegate void PostedBroadcasterCommentDelegate();
	
	/// カメラパイプライン開始後
	public delegate void CameraStartedSessionDelegate();
	/// カメラパイプライン停止後
	public delegate void CameraStoppedSessionDelegate();

	/// OAuth認証 完了時
	/// @param[out] user OAuth認証ユーザー情報
	public delegate void FinishedAuthenticationDelegate(User user);

	/// @cond
	public event FailedErrorDelegate							FailedError;
	public event WillOpenViewDelegate							WillOpenView;
	public event OpenedViewDelegate								OpenedView;
	public event WillCloseViewDelegate							WillCloseView;
	public event ClosedViewDelegate								ClosedView;
	public event WillOpenChildViewDelegate						WillOpenChildView;
	public event OpenedChildViewDelegate						OpenedChildView;
	public event WillChangeSizeChildViewDelegate				WillChangeSizeChildView;
	public event ChangedSizeChildViewDelegate					ChangedSizeChildView;
	public event WillCloseChildViewDelegate						WillCloseChildView;
	public event ClosedChildViewDelegate						ClosedChildView;
	
	/// カメラ
	public event StartedRecordingDelegate						StartedRecording;
	public event StoppedRecordingDelegate						StoppedRecording;
	public event PausedRecordingDelegate						PausedRecording;
	public event ResumedRecordingDelegate						ResumedRecording;
	public event StartedUploadingDelegate						StartedUploading;
	public event FinishedUploadingDelegate						FinishedUploading;
	public event ProgressUploadingDelegate						ProgressUploading;
	
	/// 放送
	public event ReadyForPublishingDelegate						ReadyForPublishing;
	public event StartedPublishingDelegate						StartedPublishing;
	public event StoppedPublishingDelegate						StoppedPublishing;
	public event PausedPublishingDelegate						PausedPublishing;
	public event BeginWaitingForPublishingDelegate				BeginWaitingForPublishing;
	public event UpdateProgramStatisticsDelegate				UpdateProgramStatistics;
	public event UpdatePublishTimesDelegate						UpdatePublishTimes;
	public event ReceivedCommentInPublishingDelegate			ReceivedCommentInPublishing;
	public event ReceivedCommentWhileDisconnectedInPublishingDelegate		ReceivedCommentWhileDisconnectedInPublishing;
	public event PostedBroadcasterCommentDelegate				PostedBroadcasterComment;
	
	public event CameraStartedSessionDelegate					CameraStartedSession;
	public event CameraStoppedSessionDelegate					CameraStoppedSession;
	
	/// OAuth認証
	public event FinishedAuthenticationDelegate					FinishedAuthentication;
	/// @endcond
	#endregion

	/// niconicoのOAuth認証情報
	#region --------------- User ---------------
	public class User {
		/// niconicoユーザーID
		public string	UserId;
		/// ニックネーム
		public string	NickName;
		/// アバター画像URL サイズ大
		public string	ThumbnailURL;
		/// アバター画像URL サイズ小
		public string	ThumbnailSmallURL;
		/// プレミアム会員ならば true
		public bool		IsPremium;

		/// @cond
		public User(Dictionary<string, object> dictionary) {
			UserId            = (string)dictionary["user_id"];
			NickName          = (string)dictionary["nickname"];
			ThumbnailURL      = (string)dictionary["thumbnail_url"];
			ThumbnailSmallURL = (string)dictionary["thumbnail_small_url"];
			IsPremium         = (bool)dictionary["premium"];
		}
		/// @endcond
	}
	#endregion

	#region --------------- NicoSyviRixCategory ---------------
	public enum VideoCategory {
		Music = 0,
		Entertaiment,
		Anime,
		Game,
		Radio,
		Sport,
		Science,
		Cooking,
		Politics,
		Animal,
		History,
		Nature,
		Lecture,
		Play,
		Sing,
		Dance,
		Draw,
		NicoTech,
		IdolMaster,
		Toho,
		Vocaloid,
		Are,
		Diary,
		Other,
		NicoNicoIndies,
		Travel,
		Drive,
		Handcraft,
		Make,
		R18
	};
	#endregion

	// Unity ライフサイクル
	#region --------------- MonoBehaviour ---------------
	private void RemoveAllEvents() {
		FailedError									= null;
		WillOpenView								= null;
		OpenedView									= null;
		WillCloseView								= null;
		ClosedView									= null;
		WillOpenChildView							= null;
		OpenedChildView								= null;
		WillChangeSizeChildView						= null;
		ChangedSizeChildView						= null;
		WillCloseChildView							= null;
		ClosedChildView								= null;
		StartedRecording							= null;
		StoppedRecording							= null;
		PausedRecording								= null;
		ResumedRecording							= null;
		StartedUploading							= null;
		FinishedUploading							= null;
		ProgressUploading							= null;
		CameraStartedSession						= null;
		CameraStoppedSession						= null;
		ReadyForPublishing							= null;
		StartedPublishing							= null;
		StoppedPublishing							= null;
		PausedPublishing							= null;
		BeginWaitingForPublishing					= null;
		UpdateProgramStatistics						= null;
		UpdatePublishTimes							= null;
		ReceivedCommentInPublishing					= null;
		ReceivedCommentWhileDisconnectedInPublishing	= null;
		PostedBroadcasterComment					= null;
		FinishedAuthentication						= null;
	}

	private void Awake() {
		SetupAudio();
		if(this != SharedInstance){
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);

		if(implementation == null){
			if(NicoNicoImplementationAndroid.CanBeEnabled()){
				implementation = new NicoNicoImplementationAndroid(clientId, clientSecret, configurationMode);
			} else {
				implementation = new Implementation();
			}
		}

		if(!IsEnabled){
			Debug.Log("NicoNico is not enabled.");
		}
	}

	private void OnApplicationQuit() {
		RemoveAllEvents();
		instance = null;
	}

	private void OnApplicationPause(bool pauseStatus) {
		if(pauseStatus){
			implementation.OnPause();
			ActivateAudio(false);
		} else {
			implementation.OnResume();
		}
	}

	private void Start() {
		SetupAudio();
	}

	private IEnumerator RecordRendering() {
		while(true){
			yield return new WaitForEndOfFrame();
			OnEndDraw();
		}
	}

	private void OnEndDraw() {
		implementation.OnEndDraw();
	}

	private void Update() {
		if(Screen.width != previousWidth || Screen.height != previousHeight){
			implementation.OnScreenSizeChange(Screen.width, Screen.height);
		}
		previousWidth	= Screen.width;
		previousHeight	= Screen.height;
	}

	private void SetupAudio() {
		NicoNicoAudioAndroid	audio	= FindObjectOfType(typeof(NicoNicoAudioAndroid)) as NicoNicoAudioAndroid;
		if(audio == null){
			AudioListener	listener	= FindObjectOfType(typeof(AudioListener)) as AudioListener;
			if(listener != null){
				GameObject	listenerObject	= listener.gameObject;
				listenerObject.AddComponent<NicoNicoAudioAndroid>();
			}
		}
	}

	private void ActivateAudio(bool active) {
		NicoNicoAudioAndroid	audio	= FindObjectOfType(typeof(NicoNicoAudioAndroid)) as NicoNicoAudioAndroid;
		if(audio != null){
			audio.active = active;
		}
	}

	private void ActivateVideo(bool active) {
		if(active){
			if(renderCoroutine == null){
				renderCoroutine = StartCoroutine(RecordRendering());
			}
		} else if(renderCoroutine != null){
			StopCoroutine(renderCoroutine);
			renderCoroutine = null;
		}
	}

	private double DoubleOrLongAsDouble(object value) {
		if(value is double){
			return (double)value;
		}
		if(value is long){
			return (long)value;
		}
		return 0d;
	}
	#endregion

	// ビジネスロジック
	#region --------------- ImplementationDefault ---------------
	/// @cond
	public class Implementation {
		
		// プロパティー
		public virtual NicoNicoCamera Camera { get { return null; } }
		public virtual NicoNicoPublisher Publisher { get { return null; } }

		// API Binding
		public virtual bool ShowUploadView(VideoCategory category, string title, string description, List<string> editableTags, List<string> uneditableTags) {
			return false;
		}
		public virtual bool ShowPublishView(string title="", string description="", List<string> uneditableTags=null) {
			return false;
		}
		public virtual bool ShowPublishMenu() {
			return false;
		}
		public virtual bool ShowPortalView(List<string> pickupContents=null, string title="", string description="", List<string> uneditableTags=null) {
			return false;
		}

		public virtual void StartRecording() {
		}
		public virtual void StopRecording() {
		}
		public virtual void PauseRecording() {
		}
		public virtual void ResumeRecording() {
		}

		public virtual int FramesPerSecond {
			get { return 0; }
			set {}
		}

		public virtual string Version {
			get { return "0.00"; }
		}

		public virtual bool IsRecording() { return false; }
		public virtual bool IsUploading() { return false; }
		public virtual bool HasRecordedMovie() { return false; }

		public virtual bool IsEnabled { get { return false; } }

		// 放送用API
		public virtual void ReadyForPublishing(NicoNicoPublisher.Program program) {}
		public virtual void UpdateProgramStatistics(NicoNicoPublisher.Program.Statistics statistics) {}
		public virtual void FinishPublishing() {}

		// SSO API
		public virtual void Authenticate() {}
		public virtual void DestroySession() {}

		// プロパティー
		public virtual User CurrentUser { get { return null; } }
		public virtual bool IsViewVisible { get { return false; } }
		public virtual bool IsChildViewVisible { get { return false; } }

		// UnityのMonoBehaviourのライフサイクル経由の通知
		public virtual void OnEndDraw() {}

		public virtual void OnPause() {}

		public virtual void OnResume() {}

		public virtual void OnScreenSizeChange(int width, int height) {}
	}
	/// @endcond
	#endregion
}
#pragma warning restore 0414
