/*
 * Exposes a video recording, upload and live-broadcast SDK to Unity as one scene-wide component,
 * and turns the SDK's string callbacks into C# events. In Awake the component picks its
 * Implementation: the Android subclass when NicoNicoImplementationAndroid.CanBeEnabled() is true,
 * or otherwise the base class, whose members do nothing and return false, null, 0 or "0.00".
 * Public methods and properties only forward to that implementation. The private NicoNico*
 * callbacks take JSON text, parse it with MiniJSON, and raise the matching event after a null
 * check. The publishing callbacks also switch the audio component and the end-of-frame render
 * coroutine on and off, and Update reports screen size changes to the implementation.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using NicoNicoMiniJSON;

// Unity Plugin NicoNico SDK(Android).
// 現在は Android のみサポート
#pragma warning disable 0414		// warning CS0414:「private readonly」はインスタンス代入されたが、値が使用されていないというメッセージが表示される対策
public partial class NicoNico : MonoBehaviour {

	/// <summary>
	/// Guards the lazy lookup and creation in SharedInstance so that concurrent first accesses
	/// cannot create two GameObjects.
	/// </summary>
	static private System.Object	lockObject	= new System.Object();
	/// <summary>
	/// Cached singleton. It is cleared in OnApplicationQuit, so the next access after quitting
	/// searches the scene again.
	/// </summary>
	static private NicoNico			instance	= null;
	static public  NicoNico			SharedInstance {
		get {
			lock(lockObject){
				if(instance == null){
					// A NicoNico already in the scene is reused before a new one is created, so a
					// component placed in the Inspector with its clientId and clientSecret filled
					// in wins over an empty generated one.
					instance = FindObjectOfType(typeof(NicoNico)) as NicoNico;
					if(instance == null){
						// Creation is allowed by default and is turned off only in the editor
						// outside play mode. In that case the getter returns null when the scene
						// has no NicoNico.
						bool	sceneHasNicoNico	= true;
    					// リリース後もエディタで実行中の活動停止されるたびに NicionicoSDK が生成されて
						// 生成作業で ANRが発生するため、実行中のみインスタンス生成するよう挙動を変更。
						if (Application.isEditor && !Application.isPlaying){
    						sceneHasNicoNico = false;
						}
						
						if (sceneHasNicoNico){
							// The generated object has no Inspector values, so its clientId and
							// clientSecret stay null when Awake passes them to the Android
							// implementation.
							GameObject singleton = new GameObject ("NicoNico");
							instance = singleton.AddComponent<NicoNico> ();
						}
					}
				}
    			// Returned while the lock is still held, so no caller can see a half-assigned
    			// instance.
    			return instance;
			}
		}
	}

	// OAuth 認証関連
	[Header("NicoNico OAuth")]				// Inspectorで表示されるヘッダー部分
	public string clientId;					// niconicoプラットフォームから降りてくるアプリケーションID
	/// <summary>
	/// Passed together with clientId and configurationMode to the Android implementation's
	/// constructor, once, in Awake. Changing it after Awake has no effect on that implementation.
	/// </summary>
	public string clientSecret;				// niconicoプラットフォームから降りてくるシークレットキー
	/// <summary>
	/// configurationMode below is also read only once, in Awake.
	/// </summary>
	[Space(10)]								// 10px空白
	public ConfigurationMode configurationMode;	// 開発/リリースモードの切り替え

	/// @cond
	public enum ConfigurationMode : int {
		/// <summary>
		/// Debug has the value 0 and Release the value 1. The value reaches the Android
		/// implementation's constructor.
		/// </summary>
		Debug,
		Release
	}
	/// @endcond

	// ビジネスロジック
	private Implementation implementation;

	// GC避けバッファ
	Coroutine	renderCoroutine		= null;
	/// <summary>
	/// Last seen screen size. Both start at 0, so the first Update with a non-zero screen always
	/// reports a size change. For example, a 1920x1080 screen calls OnScreenSizeChange(1920, 1080)
	/// once and then not again until the size differs.
	/// </summary>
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
	/// <summary>
	/// Every event in this block is raised only by a private NicoNico* callback further down, and
	/// each raise is guarded by a null check, so a callback with no subscriber does nothing beyond
	/// its own parsing.
	/// </summary>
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
	/// <summary>
	/// The recording and upload events are raised from the NicoNicoDelegateForRecording callbacks.
	/// Recording itself is started through StartRecording and the calls that follow it.
	/// </summary>
	public event StoppedRecordingDelegate						StoppedRecording;
	public event PausedRecordingDelegate						PausedRecording;
	public event ResumedRecordingDelegate						ResumedRecording;
	public event StartedUploadingDelegate						StartedUploading;
	public event FinishedUploadingDelegate						FinishedUploading;
	public event ProgressUploadingDelegate						ProgressUploading;
	
	/// 放送
	public event ReadyForPublishingDelegate						ReadyForPublishing;
	/// <summary>
	/// The started, stopped and paused publishing events are raised before the audio and video
	/// capture are toggled, so their handlers run while the previous capture state is still in
	/// place.
	/// </summary>
	public event StartedPublishingDelegate						StartedPublishing;
	public event StoppedPublishingDelegate						StoppedPublishing;
	public event PausedPublishingDelegate						PausedPublishing;
	public event BeginWaitingForPublishingDelegate				BeginWaitingForPublishing;
	public event UpdateProgramStatisticsDelegate				UpdateProgramStatistics;
	public event UpdatePublishTimesDelegate						UpdatePublishTimes;
	public event ReceivedCommentInPublishingDelegate			ReceivedCommentInPublishing;
	public event ReceivedCommentWhileDisconnectedInPublishingDelegate		ReceivedCommentWhileDisconnectedInPublishing;
	public event PostedBroadcasterCommentDelegate				PostedBroadcasterComment;
	
	/// <summary>
	/// Raised from NicoNicoCameraDidStartSession and NicoNicoCameraDidStopSession.
	/// </summary>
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
			// All five keys must be present, because the dictionary indexer is used without
			// ContainsKey checks. "premium" must be a JSON boolean for the bool unboxing to
			// succeed.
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
	/// <summary>
	/// Music is pinned at 0 and every later member takes the next integer (Entertaiment is 1, Anime
	/// 2 and so on). Inserting or reordering members therefore changes the value of every member
	/// after that point.
	/// </summary>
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
		// Drops every subscriber of every event declared above, so no delegate keeps its target
		// object alive after the application quits.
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

	/// <summary>
	/// SetupAudio runs before the duplicate check, so even a copy that is about to be destroyed may
	/// attach the audio component to the AudioListener's object.
	/// </summary>
	private void Awake() {
		SetupAudio();
		// SharedInstance returns the first NicoNico it finds, or the one it creates. Any other
		// copy, such as one in a newly loaded scene, removes its whole GameObject here and stops
		// initialising.
		if(this != SharedInstance){
			Destroy(gameObject);
			return;
		}
		// Keeps the surviving instance, together with its implementation and any running render
		// coroutine, alive across scene loads.
		DontDestroyOnLoad(gameObject);

		// The implementation is chosen once. It cannot be null after this block, and the
		// forwarding members below rely on that.
		if(implementation == null){
			if(NicoNicoImplementationAndroid.CanBeEnabled()){
				implementation = new NicoNicoImplementationAndroid(clientId, clientSecret, configurationMode);
			} else {
				implementation = new Implementation();
			}
		}

		// Reads IsEnabled, which is false for the base Implementation and otherwise whatever the
		// Android implementation reports.
		if(!IsEnabled){
			Debug.Log("NicoNico is not enabled.");
		}
	}

	/// <summary>
	/// Clearing both the events and the cached instance means nothing stale survives into the next
	/// play session in the editor.
	/// </summary>
	private void OnApplicationQuit() {
		RemoveAllEvents();
		instance = null;
	}

	/// <summary>
	/// Unity calls this with true when the app goes into the background and false when it comes
	/// back.
	/// </summary>
	private void OnApplicationPause(bool pauseStatus) {
		if(pauseStatus){
			// Audio is switched off on pause but is not switched back on when the app resumes.
			// Audio comes on again only through NicoNicoDidStartPublishing.
			implementation.OnPause();
			ActivateAudio(false);
		} else {
			implementation.OnResume();
		}
	}

	private void Start() {
		SetupAudio();
	}

	/// <summary>
	/// Started and stopped only by ActivateVideo. It loops until StopCoroutine is called.
	/// </summary>
	private IEnumerator RecordRendering() {
		while(true){
			// WaitForEndOfFrame resumes after all cameras and the GUI of the frame have rendered,
			// so OnEndDraw sees the finished frame. It runs once per frame.
			yield return new WaitForEndOfFrame();
			OnEndDraw();
		}
	}

	private void OnEndDraw() {
		// Called once per rendered frame while the coroutine runs; the base Implementation ignores
		// it.
		implementation.OnEndDraw();
	}

	private void Update() {
		// A change in either dimension triggers the call. For example, rotating 1080x1920 to
		// 1920x1080 reports (1920, 1080) once.
		if(Screen.width != previousWidth || Screen.height != previousHeight){
			implementation.OnScreenSizeChange(Screen.width, Screen.height);
		}
		// Updated every frame, even when nothing changed, so the comparison always uses the size
		// from the previous frame.
		previousWidth	= Screen.width;
		previousHeight	= Screen.height;
	}

	/// <summary>
	/// Called from both Awake and Start. The existence check keeps it from adding a second
	/// NicoNicoAudioAndroid.
	/// </summary>
	private void SetupAudio() {
		NicoNicoAudioAndroid	audio	= FindObjectOfType(typeof(NicoNicoAudioAndroid)) as NicoNicoAudioAndroid;
		if(audio == null){
			// The audio component is attached to the first AudioListener found. If the scene has
			// no AudioListener, nothing is added and ActivateAudio later finds nothing to switch.
			AudioListener	listener	= FindObjectOfType(typeof(AudioListener)) as AudioListener;
			if(listener != null){
				GameObject	listenerObject	= listener.gameObject;
				listenerObject.AddComponent<NicoNicoAudioAndroid>();
			}
		}
	}

	private void ActivateAudio(bool active) {
		// Looks up the component every time instead of caching it, so a component added later by
		// SetupAudio is also found.
		NicoNicoAudioAndroid	audio	= FindObjectOfType(typeof(NicoNicoAudioAndroid)) as NicoNicoAudioAndroid;
		if(audio != null){
			// Sets the component's own active field, which is separate from enabling or disabling
			// the component in Unity.
			audio.active = active;
		}
	}

	/// <summary>
	/// Idempotent in both directions. Repeated true calls start only one coroutine, and false with
	/// no running coroutine does nothing.
	/// </summary>
	private void ActivateVideo(bool active) {
		if(active){
			if(renderCoroutine == null){
				// The Coroutine handle is kept so that StopCoroutine can stop this exact loop
				// later.
				renderCoroutine = StartCoroutine(RecordRendering());
			}
		} else if(renderCoroutine != null){
			StopCoroutine(renderCoroutine);
			// Resetting the handle to null allows a later ActivateVideo(true) to start a fresh
			// coroutine.
			renderCoroutine = null;
		}
	}

	/// <summary>
	/// MiniJSON returns whole numbers as long and numbers with a fraction or exponent as double,
	/// and this folds both into double. For example, 12 becomes 12.0, 0.5 stays 0.5, and a string,
	/// bool or null value gives 0.
	/// </summary>
	private double DoubleOrLongAsDouble(object value) {
		if(value is double){
			return (double)value;
		}
		if(value is long){
			// The implicit long-to-double conversion can lose precision above 2^53, which is far
			// beyond any frame size or progress value read here.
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
		/// <summary>
		/// The base class returns null for Camera and Publisher. Callers that use them directly,
		/// such as the obsolete Camera* forwarders, depend on a subclass overriding them.
		/// </summary>
		public virtual NicoNicoPublisher Publisher { get { return null; } }

		// API Binding
		public virtual bool ShowUploadView(VideoCategory category, string title, string description, List<string> editableTags, List<string> uneditableTags) {
			// The base Show* methods return false, which the public wrappers pass on as "could not
			// start showing the view".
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

		/// <summary>
		/// The getter always reports 0 and the setter ignores the value. The public FramesPerSecond
		/// property forwards to these, so writes have no effect without a subclass.
		/// </summary>
		public virtual int FramesPerSecond {
			get { return 0; }
			set {}
		}

		public virtual string Version {
			// The public Version property shows this placeholder whenever the Android
			// implementation was not chosen.
			get { return "0.00"; }
		}

		public virtual bool IsRecording() { return false; }
		public virtual bool IsUploading() { return false; }
		public virtual bool HasRecordedMovie() { return false; }

		/// <summary>
		/// false here is what makes Awake log that the plugin is not enabled.
		/// </summary>
		public virtual bool IsEnabled { get { return false; } }

		// 放送用API
		public virtual void ReadyForPublishing(NicoNicoPublisher.Program program) {}
		/// <summary>
		/// Receives each parsed statistics object before the UpdateProgramStatistics event fires.
		/// </summary>
		public virtual void UpdateProgramStatistics(NicoNicoPublisher.Program.Statistics statistics) {}
		/// <summary>
		/// Called by NicoNicoDidFinishPublishing before StoppedPublishing is raised.
		/// </summary>
		public virtual void FinishPublishing() {}

		// SSO API
		public virtual void Authenticate() {}
		/// <summary>
		/// Authenticate and DestroySession both do nothing in the base class, so
		/// FinishedAuthentication can only fire from the Android side.
		/// </summary>
		public virtual void DestroySession() {}

		// プロパティー
		public virtual User CurrentUser { get { return null; } }
		public virtual bool IsViewVisible { get { return false; } }
		public virtual bool IsChildViewVisible { get { return false; } }

		// UnityのMonoBehaviourのライフサイクル経由の通知
		public virtual void OnEndDraw() {}

		public virtual void OnPause() {}

		public virtual void OnResume() {}

		/// <summary>
		/// Receives the new width and height in pixels from Update whenever either one changes.
		/// </summary>
		public virtual void OnScreenSizeChange(int width, int height) {}
	}
	/// @endcond
	#endregion

	public void Authenticate() {
		// Completion is reported later and asynchronously through NicoNicoDidFinishAuthentication
		// and the FinishedAuthentication event, not by a return value.
		implementation.Authenticate();
	}

	public void DestroySession() {
		// Forwards to the implementation with no state of its own. The CurrentUser property reads
		// from the implementation as well.
		implementation.DestroySession();
	}

	
	
	public void StartRecording() {
		// Success is reported through the StartedRecording event raised by
		// NicoNicoDidStartRecording, not by this call.
		implementation.StartRecording();
	}
	
	public void StopRecording() {
		// Finishing is confirmed by the StoppedRecording event raised by
		// NicoNicoDidFinishRecording.
		implementation.StopRecording();
	}
	
	public void PauseRecording() {
		// Confirmed by the PausedRecording event.
		implementation.PauseRecording();
	}
	
	public void ResumeRecording() {
		// Confirmed by the ResumedRecording event.
		implementation.ResumeRecording();
	}
	
	
	/// 録画中かどうか
	/// @return 録画中ならばtrue
	public bool IsRecording {
		// Each property below is answered by the implementation on every read. Nothing is cached
		// in this class.
		get { return implementation.IsRecording(); }
	}
	
	/// 録画されたかどうか
	/// @return 録画されていればtrue
	public bool HasRecordedMovie {
		// Always false with the base Implementation.
		get { return implementation.HasRecordedMovie(); }
	}

	/// 録画が投稿中かどうか
	/// @return 投稿が開始されているならばtrue
	public bool IsUploading {
		// Progress for an upload that has started arrives through ProgressUploading, with values
		// where 1.0 means 100%.
		get { return implementation.IsUploading(); }
	}
	
	// API
	/// Joinポータルを表示
	/// @param[in] category 動画に設定するカテゴリー
	/// @param[in] title 初期状態に設定するタイトル
	/// @param[in] description 初期状態に設定する動画の説明
	/// @param[in] editableTags ユーザーが編集可能なタグ
	/// @param[in] uneditableTags ユーザーが編集不可能なタグ
	/// @return Joinポータルの表示を開始したかどうか
	/// @retval true 表示を開始した
	/// @retval false 表示を開始できない状態
	public bool ShowUploadView(VideoCategory category = VideoCategory.Game, string title = "", string description = "", List<string> editableTags = null, List<string> uneditableTags = null){
		// The defaults are the Game category, empty strings and null tag lists. Null lists reach
		// the implementation as null, not as empty lists.
		return implementation.ShowUploadView(category, title, description, editableTags, uneditableTags);
	}
	
	/// Liveポータルを表示
	/// @param[in] title ユーザーが編集不可能な番組タイトル
	/// @param[in] description ユーザーが編集不可能な番組説明
	/// @param[in] uneditableTags ユーザーが編集不可能なタグ
	/// @return Liveポータルの表示を開始したかどうか
	/// @retval true 表示を開始した
	/// @retval false 表示を開始できない状態
	public bool ShowPublishView(string title="", string description="", List<string> uneditableTags=null) {
		// A true return only means the view began to open. WillOpenView and OpenedView report the
		// actual transition.
		return implementation.ShowPublishView(title, description, uneditableTags);
	}
	
	/// Liveポータル開始メニューを表示
	/// @return 表示を開始したかどうか
	/// @retval true 表示を開始した
	/// @retval false 表示を開始できない状態
	public bool ShowPublishMenu() {
		// Forwards unchanged. It returns false with the base Implementation.
		return implementation.ShowPublishMenu();
	}
	
	/// 投稿ポータルを表示
	/// @param[in] pickupContents ポータルのはじめに表示するタブ
	/// @param[in] title 初期状態に設定するタイトル
	/// @param[in] description 初期状態に設定する動画の説明
	/// @param[in] uneditableTags ユーザーが編集不可能なタグ
	/// @return Liveポータルの表示を開始したかどうか
	/// @retval true 表示を開始した
	/// @retval false 表示を開始できない状態
	public bool ShowPortalView(List<string> pickupContents=null, string title="", string description="", List<string> uneditableTags=null) {
		// Forwards unchanged. pickupContents defaults to null.
		return implementation.ShowPortalView(pickupContents, title, description, uneditableTags);
	}



	// DEPRECATED
	[Obsolete("use method IsEnabled instead", false)]
	public bool IsSupported { 
		// Gives exactly the same answer as IsEnabled.
		get { return implementation.IsEnabled; } 
	}
	#region --------------- Camera ---------------
	/// カメラセッションの開始
	[Obsolete("use method Camera.StartSession instead", false)]
	public void CameraStartSession() {
		// Each obsolete Camera* member from here to the end of the region reads or writes the
		// same-named member on implementation.Camera, with no checks or conversion of its own.
		implementation.Camera.StartSession();
	}

	/// カメラセッションの停止
	[Obsolete("use method Camera.StopSession instead", false)]
	public void CameraStopSession() {
		implementation.Camera.StopSession();
	}

	/// カメラセッションの稼働中か
	/// @return 稼働中ならばtrue
	[Obsolete("use method Camera.IsRunning instead", false)]
	public bool CameraIsRunning() {
		return implementation.Camera.IsRunning;
	}

	/// 録画中かどうか
	/// @return 録画中ならば true
	[Obsolete("use method Camera.IsRecording instead", false)]
	public bool CameraIsRecording() {
		return implementation.Camera.IsRecording;
	}

	/// 音だけ・動画両方かの設定
	/// @return 音だけ生放送中ならば true
	[Obsolete("use method Camera.IsAudioOnly instead", false)]
	public bool CameraIsAudioOnly() {
		return implementation.Camera.IsAudioOnly;
	}

	[Obsolete("use method Camera.IsAudioOnly instead", false)]
	public void CameraSetAudioOnly(bool audioOnly) {
		implementation.Camera.IsAudioOnly = audioOnly;
	}

	/// カメラビューの表示状態
	/// @return カメラビューが表示中ならば true
	[Obsolete("use method Camera.IsPreviewVisible instead", false)]
	public bool CameraIsPreviewVisible() {
		return implementation.Camera.IsPreviewVisible;
	}
	[Obsolete("use method Camera.IsPreviewVisible instead", false)]
	public void CameraSetPreviewVisible(bool visible) {
		implementation.Camera.IsPreviewVisible = visible;
	}

	/// カメラビューの重力
	/// @return 表示重力
	/// @see NicoNicoCamera.PreviewGravity
	[Obsolete("use method Camera.PreviewGravity instead", false)]
	public NicoNicoCamera.PreviewGravity CameraGetPreviewGravity() {
		return implementation.Camera.CameraPreviewGravity;
	}
	[Obsolete("use method Camera.PreviewGravity instead", false)]
	public void CameraSetPreviewGravity(NicoNicoCamera.PreviewGravity gravity) {
		implementation.Camera.CameraPreviewGravity = gravity;
	}

	/// カメラビューの位置
	/// @return X座標
	[Obsolete("use method Camera.PreviewRect instead", false)]
	public float CameraGetPreviewPositionX() {
		return implementation.Camera.PreviewPositionX;
	}
	[Obsolete("use method Camera.PreviewRect instead", false)]
	public void CameraSetPreviewPositionX(float x) {
		implementation.Camera.PreviewPositionX = x;
	}

	/// カメラビューの位置
	/// @return Y座標
	[Obsolete("use method Camera.PreviewRect instead", false)]
	public float CameraGetPreviewPositionY() {
		return implementation.Camera.PreviewPositionY;
	}
	[Obsolete("use method Camera.PreviewRect instead", false)]
	public void CameraSetPreviewPositionY(float y) {
		implementation.Camera.PreviewPositionY = y;
	}

	/// カメラビューの幅
	/// @return 幅
	[Obsolete("use method Camera.PreviewRect instead", false)]
	public float CameraGetPreviewWidth() {
		return implementation.Camera.PreviewWidth;
	}
	[Obsolete("use method Camera.PreviewRect instead", false)]
	public void CameraSetPreviewWidth(float width) {
		implementation.Camera.PreviewWidth = width;
	}

	/// カメラビューの高さ
	/// @return 高さ
	[Obsolete("use method Camera.PreviewRect instead", false)]
	public float CameraGetPreviewHeight() {
		return implementation.Camera.PreviewHeight;
	}
	[Obsolete("use method Camera.PreviewRect instead", false)]
	public void CameraSetPreviewHeight(float height) {
		implementation.Camera.PreviewHeight = height;
	}

	/// カメラビューのボーダーの厚み
	/// @return ボーダー厚み
	/// @note 0.01が1%の意味
	[Obsolete("use method Camera.PreviewBorderWidth instead", false)]
	public float CameraGetPreviewBorderWidth() {
		return implementation.Camera.PreviewBorderWidth;
	}
	[Obsolete("use method Camera.PreviewBorderWidth instead", false)]
	public void CameraSetPreviewBorderWidth(float width) {
		implementation.Camera.PreviewBorderWidth = width;
	}
	[Obsolete("use method Camera.PreviewBorderColor instead", false)]
	public void CameraSetPreviewBorderColor(float red, float green, float blue, float alpha) {
		// The four floats are packed into a Unity Color, whose components normally range from 0 to
		// 1. For example, (1, 0, 0, 1) is opaque red.
		implementation.Camera.PreviewBorderColor = new Color(red, green, blue, alpha);
	}

	/// マージンの調整
	/// @return マージン値
	/// @note 0.01が1%の意味
	[Obsolete("use method Camera.PreviewMargin instead", false)]
	public float CameraGetPreviewMargin() {
		return implementation.Camera.PreviewMargin;
	}
	[Obsolete("use method Camera.PreviewMargin instead", false)]
	public void CameraSetPreviewMargin(float margin) {
		implementation.Camera.PreviewMargin = margin;
	}

	/// 動画対応の可否
	/// @return 動画対応ならば true
	[Obsolete("use method Camera.IsVideoRecordingSupported instead", false)]
	public bool CameraIsVideoRecordingSupported() {
		return implementation.Camera.IsVideoRecordingSupported;
	}

	/// 音声対応の可否
	/// @return 音声対応ならば true
	[Obsolete("use method Camera.IsAudioRecordingSupported instead", false)]
	public bool CameraIsAudioRecordingSupported() {
		return implementation.Camera.IsAudioRecordingSupported;
	}

	/// カメラパーミッションの取得
	/// @return パーミッションを許可済みであれば true
	[Obsolete("use method Camera.CheckCameraRecordingPermission instead", false)]
	public bool CameraIsAudioCheckRecordingPermission() {
		// The method name mentions audio, but it returns CheckCameraRecordingPermission().
		return implementation.Camera.CheckCameraRecordingPermission();
	}

	/// マイクゲイン取得
	/// @return マイクゲイン
	[Obsolete("use method Camera.MicrophoneGain instead", false)]
	public float CameraGetMicrophoneGain() {
		return implementation.Camera.MicrophoneGain;
	}
	[Obsolete("use method Camera.MicrophoneGain instead", false)]
	public void CameraSetMicrophoneGain(float gain) {
		implementation.Camera.MicrophoneGain = gain;
	}
	#endregion
	
	// --------------- NicoNicoDelegate ---------------
	#region --------------- NicoNicoDelegate ---------------
	private void NicoNicoDidFailWithError(string json) {
		// Null or empty JSON raises no FailedError at all. The same happens when the text does not
		// parse into a JSON object.
		if (json != null && json.Length > 0) {
			Dictionary<string, object>	dictionary	= Json.Deserialize(json) as Dictionary<string, object>;
			if(dictionary != null) {
				// Each missing key leaves its empty or zero default, so handlers always receive
				// non-null strings for the keys that are absent.
				string	domain			= string.Empty;
				int		code			= 0;
				string	reason			= string.Empty;
				string	description		= string.Empty;
				
				if(dictionary.ContainsKey("domain"))		domain		= (string)dictionary["domain"];
				if(dictionary.ContainsKey("code")){
					if(dictionary["code"] is string) {
						// When "code" is text, the numeric code is that string's hash, and the
						// text itself is kept as the reason. For example, {"code":"timeout"} gives
						// code = "timeout".GetHashCode() and reason = "timeout".
						code		= dictionary["code"].GetHashCode();
						reason		= (string)dictionary["code"];
					} else {
						// MiniJSON stores JSON integers as boxed long, and a boxed value must be
						// unboxed as its exact type, hence the unboxing to long followed by
						// narrowing to int. For example, 404 becomes 404.
						code		= (int)(long)dictionary["code"];
					}
				}
				if(dictionary.ContainsKey("description"))	description	= (string)dictionary["description"];
				// A non-empty "reason" overrides the reason taken from a string code. An empty
				// "reason" leaves the reason from the code in place.
				if(dictionary.ContainsKey("reason") && (string)dictionary["reason"] != string.Empty){
					reason		= (string)dictionary["reason"];// time out etc...
				}
				
				if(FailedError != null) FailedError(domain, code, description, reason);
			}
		}
	}
	#endregion
	
	// --------------- NicoNicoDelegateForView ---------------
	#region --------------- NicoNicoDelegateForView ---------------
	private void NicoNicoWillShowView() {
		// The four view callbacks carry no data and only raise their events, in the will/did order
		// the native side sends them.
		if(WillOpenView != null) WillOpenView();
	}
	
	private void NicoNicoDidShowView() {
		if(OpenedView != null) OpenedView();
	}
	
	private void NicoNicoWillHideView() {
		if(WillCloseView != null) WillCloseView();
	}
	
	private void NicoNicoDidHideView() {
		if(ClosedView != null) ClosedView();
	}
	#endregion
	
	// --------------- NicoNicoDelegateForChildView ---------------
	#region --------------- NicoNicoDelegateForChildView ---------------
	private void NicoNicoWillShowChildView() {
		// Child view callbacks mirror the main view ones. Only the size-change pair below carries
		// a payload.
		if(WillOpenChildView != null) WillOpenChildView();
	}
	
	private void NicoNicoDidShowChildView() {
		if(OpenedChildView != null) OpenedChildView();
	}
	
	/// <summary>
	/// Reports the frame the child view will move to.
	/// </summary>
	private void NicoNicoWillChangeChildView(string json) {
		if (json != null && json.Length > 0) {
			Dictionary<string, object> dictionary = Json.Deserialize(json) as Dictionary<string, object>;
			if(dictionary != null) {
				Rect toFrame = new Rect();
				// x, y, width and height are all read with the indexer, so each key must be
				// present. A value that is neither long nor double becomes 0. For example,
				// {"x":0,"y":100.5,"width":320,"height":240} gives Rect(0, 100.5, 320, 240).
				toFrame.x      = (float)DoubleOrLongAsDouble(dictionary["x"]);
				toFrame.y      = (float)DoubleOrLongAsDouble(dictionary["y"]);
				toFrame.width  = (float)DoubleOrLongAsDouble(dictionary["width"]);
				toFrame.height = (float)DoubleOrLongAsDouble(dictionary["height"]);
				
				if(WillChangeSizeChildView != null) WillChangeSizeChildView(toFrame);
			}
		}
	}
	
	/// <summary>
	/// Parses the same four keys in the same way as NicoNicoWillChangeChildView. The rect is handed
	/// to ChangedSizeChildView as fromFrame.
	/// </summary>
	private void NicoNicoDidChangeChildView(string json) {
		if (json != null && json.Length > 0) {
			Dictionary<string, object> dictionary = Json.Deserialize(json) as Dictionary<string, object>;
			if(dictionary != null) {
				Rect fromFrame = new Rect();
				fromFrame.x      = (float)DoubleOrLongAsDouble(dictionary["x"]);
				fromFrame.y      = (float)DoubleOrLongAsDouble(dictionary["y"]);
				fromFrame.width  = (float)DoubleOrLongAsDouble(dictionary["width"]);
				fromFrame.height = (float)DoubleOrLongAsDouble(dictionary["height"]);
				
				// The event is raised only after all four fields have been filled in.
				if(ChangedSizeChildView != null) ChangedSizeChildView(fromFrame);
			}
		}
	}
	
	private void NicoNicoWillHideChildView() {
		// Plain forwarding with no payload, like the show callbacks.
		if(WillCloseChildView != null) WillCloseChildView();
	}
	
	private void NicoNicoDidHideChildView() {
		if(ClosedChildView != null) ClosedChildView();
	}
	#endregion
	
	// --------------- NicoNicoDelegateForRecording ---------------
	#region --------------- NicoNicoDelegateForRecording ---------------
	private void NicoNicoDidStartRecording() {
		// The recording callbacks only raise events. Audio and video capture are not switched
		// here, unlike the publishing callbacks.
		if(StartedRecording != null) StartedRecording();
	}
	
	private void NicoNicoDidFinishRecording() {
		if(StoppedRecording != null) StoppedRecording();
	}
	
	private void NicoNicoDidPauseRecording() {
		if(PausedRecording != null) PausedRecording();
	}
	
	private void NicoNicoDidResumeRecording() {
		if(ResumedRecording != null) ResumedRecording();
	}
	
	private void NicoNicoDidStartUploading() {
		// Raised before any ProgressUploading or FinishedUploading for the same upload.
		if(StartedUploading != null) StartedUploading();
	}
	
	private void NicoNicoDidFinishUploading(string json) {
		if (json != null && json.Length > 0) {
			Dictionary<string, object> dictionary = Json.Deserialize(json) as Dictionary<string, object>;
			if(dictionary != null) {
				// "videoId" and "url" must both be present and be strings, or the indexer or the
				// cast throws before the event is raised.
				string videoId = (string)dictionary["videoId"];
				string url     = (string)dictionary["url"];
					
				if(FinishedUploading != null) FinishedUploading(videoId, url);
			}
		}
	}
	
	private void NicoNicoDidProgressUploading(string json) {
		if (json != null && json.Length > 0) {
			Dictionary<string, object> dictionary = Json.Deserialize(json) as Dictionary<string, object>;
			// A missing "progress" key skips the event quietly instead of throwing.
			if(dictionary != null && dictionary.ContainsKey("progress")){
				// For example, {"progress":0.25} raises 0.25, and an integer 1 raises 1.0, which
				// means 100% per the delegate's note.
				float progress = (float)DoubleOrLongAsDouble(dictionary["progress"]);
					
				if(ProgressUploading != null) ProgressUploading(progress);
			}
		}
	}
	#endregion
	
	// カメラ
	#region --------------- NicoNicoCamera ---------------
	private void NicoNicoCameraDidStartSession() {
		// Raised with no payload. The camera itself is reached through the Camera property.
		if(CameraStartedSession != null) CameraStartedSession();
	}
	
	private void NicoNicoCameraDidStopSession() {
		if(CameraStoppedSession != null) CameraStoppedSession();
	}
	#endregion
	
	// 放送
	#region --------------- NicoNicoDelegateForPublishing ---------------
	private void NicoNicoReadyForPublishing(string json) {
		if (json != null && json.Length > 0) {
			// Program parses the raw JSON itself, so this method checks only that the text is not
			// null or empty.
			NicoNicoPublisher.Program	program	= new NicoNicoPublisher.Program(json);
			// implementationに番組情報渡して保存。
			implementation.ReadyForPublishing(program);
			// The program is stored before the event fires, so handlers that read the Publisher
			// they are given see it after it has received the program.
			if(ReadyForPublishing != null) ReadyForPublishing(implementation.Publisher);
		}
	}
	
	private void NicoNicoDidStartPublishing() {
		// Capture is turned on after the event. Audio is switched via NicoNicoAudioAndroid, and
		// video via the end-of-frame coroutine that feeds OnEndDraw.
		if(StartedPublishing != null) StartedPublishing();
		ActivateAudio(true);
		ActivateVideo(true);
	}
	
	private void NicoNicoDidFinishPublishing() {
		// The implementation is told first, then subscribers, and finally audio and video capture
		// are both switched off.
		implementation.FinishPublishing();
		if(StoppedPublishing != null) StoppedPublishing();
		ActivateAudio(false);
		ActivateVideo(false);
	}
	
	private void NicoNicoDidPausePublishing() {
		if(PausedPublishing != null) PausedPublishing();
		// Only audio is switched off here. The render coroutine keeps calling OnEndDraw until
		// publishing finishes.
		ActivateAudio(false);
	}
	
	private void NicoNicoDidBeginWaitingForPublishing() {
		// Raises the event with no payload and does not touch capture.
		if(BeginWaitingForPublishing != null) BeginWaitingForPublishing();
	}
	
	private void NicoNicoDidUpdateProgramStatistics(string json) {
		if (json != null && json.Length > 0) {
			// The statistics are parsed once, and the same object is given to the implementation
			// and then to subscribers.
			NicoNicoPublisher.Program.Statistics	statistics	= new NicoNicoPublisher.Program.Statistics(json);
			implementation.UpdateProgramStatistics(statistics);
			if(UpdateProgramStatistics != null) UpdateProgramStatistics(statistics);
		}
	}
	
	private void NicoNicoDidUpdatePublishTimes(string json) {
		if (json != null && json.Length > 0) {
			Dictionary<string, object> dictionary = Json.Deserialize(json) as Dictionary<string, object>;
			if(dictionary != null) {
				// Both keys must be present. Values arrive as long or double and are passed on as
				// float. For example, {"elapsed_time":90,"remaining_time":1710.5} gives (90,
				// 1710.5).
				float elapsedTime   = (float)DoubleOrLongAsDouble(dictionary["elapsed_time"]);
				float remainingTime = (float)DoubleOrLongAsDouble(dictionary["remaining_time"]);
				
				if(UpdatePublishTimes != null) UpdatePublishTimes(elapsedTime, remainingTime);
			}
		}
	}
	
	private void NicoNicoDidReceiveCommentInPublishing(string json) {
		if (json != null && json.Length > 0) {
			// Comment parses the raw JSON. One object is created per callback.
			NicoNicoPublisher.Comment	comment		= new NicoNicoPublisher.Comment(json);
			if(ReceivedCommentInPublishing != null) ReceivedCommentInPublishing(comment);
		}
	}

	private void NicoNicoDidReceiveCommentWhileDisconnectedInPublishing(string json) {
		if (json != null && json.Length > 0) {
			// Parsed exactly like a live comment. Only the event it is raised on differs.
			NicoNicoPublisher.Comment	comment		= new NicoNicoPublisher.Comment(json);
			if(ReceivedCommentWhileDisconnectedInPublishing != null) ReceivedCommentWhileDisconnectedInPublishing(comment);
		}
	}
	
	private void NicoNicoPublisherDidPostBroadcasterComment(string json) {
		// すでに投稿禁止だったら onFail に飛ばす。
		if (json != null && json.Length > 0) {
			// A non-empty payload is treated as an error and goes through the full error parsing,
			// so subscribers see it on FailedError and PostedBroadcasterComment is not raised.
			NicoNicoDidFailWithError(json);
		} else {
			// Null or empty text is the success case.
			if(PostedBroadcasterComment != null) PostedBroadcasterComment();
		}
	}
	#endregion
	
	// プロファイル
	#region --------------- NicoNicoDelegateForProfile ---------------
	private void NicoNicoDidFinishAuthentication(string json) {
		if (json != null && json.Length > 0) {
			Dictionary<string, object>	dictionary	= Json.Deserialize(json) as Dictionary<string, object>;
			if(dictionary != null) {
				// User's constructor reads all five keys without checks, so a payload missing any
				// of them throws here and FinishedAuthentication is not raised.
				User user =  new User(dictionary);
				if(FinishedAuthentication != null) FinishedAuthentication(user);
			}
		}
	}
	#endregion
}
#pragma warning restore 0414
