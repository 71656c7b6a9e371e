using UnityEngine;
using System.Collections.Generic;
using System;
using Json = NicoNicoMiniJSON.Json;

#pragma warning disable 0414		// warning CS0414:「private readonly」はインスタンス代入されたが、値が使用されていないというメッセージが表示される対策
public partial class NicoNico : MonoBehaviour {
	public void Authenticate() {
		implementation.Authenticate();
	}

	public void DestroySession() {
		implementation.DestroySession();
	}

	
	
	public void StartRecording() {
		implementation.StartRecording();
	}
	
	public void StopRecording() {
		implementation.StopRecording();
	}
	
	public void PauseRecording() {
		implementation.PauseRecording();
	}
	
	public void ResumeRecording() {
		implementation.ResumeRecording();
	}
	
	
	/// 録画中かどうか
	/// @return 録画中ならばtrue
	public bool IsRecording {
		get { return implementation.IsRecording(); }
	}
	
	/// 録画されたかどうか
	/// @return 録画されていればtrue
	public bool HasRecordedMovie {
		get { return implementation.HasRecordedMovie(); }
	}

	/// 録画が投稿中かどうか
	/// @return 投稿が開始されているならばtrue
	public bool IsUploading {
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
		return implementation.ShowPublishView(title, description, uneditableTags);
	}
	
	/// Liveポータル開始メニューを表示
	/// @return 表示を開始したかどうか
	/// @retval true 表示を開始した
	/// @retval false 表示を開始できない状態
	public bool ShowPublishMenu() {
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
		return implementation.ShowPortalView(pickupContents, title, description, uneditableTags);
	}



	// DEPRECATED
	[Obsolete("use method IsEnabled instead", false)]
	public bool IsSupported { 
		get { return implementation.IsEnabled; } 
	}
	#region --------------- Camera ---------------
	/// カメラセッションの開始
	[Obsolete("use method Camera.StartSession instead", false)]
	public void CameraStartSession() {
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
		if (json != null && json.Length > 0) {
			Dictionary<string, object>	dictionary	= Json.Deserialize(json) as Dictionary<string, object>;
			if(dictionary != null) {
				string	domain			= string.Empty;
				int		code			= 0;
				string	reason			= string.Empty;
				string	description		= string.Empty;
				
				if(dictionary.ContainsKey("domain"))		domain		= (string)dictionary["domain"];
				if(dictionary.ContainsKey("code")){
					if(dictionary["code"] is string) {
						code		= dictionary["code"].GetHashCode();
						reason		= (string)dictionary["code"];
					} else {
						code		= (int)(long)dictionary["code"];
					}
				}
				if(dictionary.ContainsKey("description"))	description	= (string)dictionary["description"];
				if(dictionary.ContainsKey("reason") && (string)dictionary["reason"] != string.Empty){
					reason		= (string)dictionary["reason"];// time out etc...
				}
				
				if(FailedError != null) FailedError(domain, code, description, reason);
			}
		}
	}
	#endregion
	
	// --------------- NicoNicoDelegateNicoNicoDelegateForView ---------------
	#region --------------- NicoNicoDelegateNicoNicoDelegateForView ---------------
	private void NicoNicoWillShowView() {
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
		if(WillOpenChildView != null) WillOpenChildView();
	}
	
	private void NicoNicoDidShowChildView() {
		if(OpenedChildView != null) OpenedChildView();
	}
	
	private void NicoNicoWillChangeChildView(string json) {
		if (json != null && json.Length > 0) {
			Dictionary<string, object> dictionary = Json.Deserialize(json) as Dictionary<string, object>;
			if(dictionary != null) {
				Rect toFrame = new Rect();
				toFrame.x      = (float)DoubleOrLongAsDouble(dictionary["x"]);
				toFrame.y      = (float)DoubleOrLongAsDouble(dictionary["y"]);
				toFrame.width  = (float)DoubleOrLongAsDouble(dictionary["width"]);
				toFrame.height = (float)DoubleOrLongAsDouble(dictionary["height"]);
				
				if(WillChangeSizeChildView != null) WillChangeSizeChildView(toFrame);
			}
		}
	}
	
	private void NicoNicoDidChangeChildView(string json) {
		if (json != null && json.Length > 0) {
			Dictionary<string, object> dictionary = Json.Deserialize(json) as Dictionary<string, object>;
			if(dictionary != null) {
				Rect fromFrame = new Rect();
				fromFrame.x      = (float)DoubleOrLongAsDouble(dictionary["x"]);
				fromFrame.y      = (float)DoubleOrLongAsDouble(dictionary["y"]);
				fromFrame.width  = (float)DoubleOrLongAsDouble(dictionary["width"]);
				fromFrame.height = (float)DoubleOrLongAsDouble(dictionary["height"]);
				
				if(ChangedSizeChildView != null) ChangedSizeChildView(fromFrame);
			}
		}
	}
	
	private void NicoNicoWillHideChildView() {
		if(WillCloseChildView != null) WillCloseChildView();
	}
	
	private void NicoNicoDidHideChildView() {
		if(ClosedChildView != null) ClosedChildView();
	}
	#endregion
	
	// --------------- NicoNicoDelegateForRecording ---------------
	#region --------------- NicoNicoDelegateForRecording ---------------
	private void NicoNicoDidStartRecording() {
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
		if(StartedUploading != null) StartedUploading();
	}
	
	private void NicoNicoDidFinishUploading(string json) {
		if (json != null && json.Length > 0) {
			Dictionary<string, object> dictionary = Json.Deserialize(json) as Dictionary<string, object>;
			if(dictionary != null) {
				string videoId = (string)dictionary["videoId"];
				string url     = (string)dictionary["url"];
					
				if(FinishedUploading != null) FinishedUploading(videoId, url);
			}
		}
	}
	
	private void NicoNicoDidProgressUploading(string json) {
		if (json != null && json.Length > 0) {
			Dictionary<string, object> dictionary = Json.Deserialize(json) as Dictionary<string, object>;
			if(dictionary != null && dictionary.ContainsKey("progress")){
				float progress = (float)DoubleOrLongAsDouble(dictionary["progress"]);
					
				if(ProgressUploading != null) ProgressUploading(progress);
			}
		}
	}
	#endregion
	
	// カメラ
	#region --------------- NicoNicoCamera ---------------
	private void NicoNicoCameraDidStartSession() {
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
			NicoNicoPublisher.Program	program	= new NicoNicoPublisher.Program(json);
			// implementationに番組情報渡して保存。
			implementation.ReadyForPublishing(program);
			if(ReadyForPublishing != null) ReadyForPublishing(implementation.Publisher);
		}
	}
	
	private void NicoNicoDidStartPublishing() {
		if(StartedPublishing != null) StartedPublishing();
		ActivateAudio(true);
		ActivateVideo(true);
	}
	
	private void NicoNicoDidFinishPublishing() {
		implementation.FinishPublishing();
		if(StoppedPublishing != null) StoppedPublishing();
		ActivateAudio(false);
		ActivateVideo(false);
	}
	
	private void NicoNicoDidPausePublishing() {
		if(PausedPublishing != null) PausedPublishing();
		ActivateAudio(false);
	}
	
	private void NicoNicoDidBeginWaitingForPublishing() {
		if(BeginWaitingForPublishing != null) BeginWaitingForPublishing();
	}
	
	private void NicoNicoDidUpdateProgramStatistics(string json) {
		if (json != null && json.Length > 0) {
			NicoNicoPublisher.Program.Statistics	statistics	= new NicoNicoPublisher.Program.Statistics(json);
			implementation.UpdateProgramStatistics(statistics);
			if(UpdateProgramStatistics != null) UpdateProgramStatistics(statistics);
		}
	}
	
	private void NicoNicoDidUpdatePublishTimes(string json) {
		if (json != null && json.Length > 0) {
			Dictionary<string, object> dictionary = Json.Deserialize(json) as Dictionary<string, object>;
			if(dictionary != null) {
				float elapsedTime   = (float)DoubleOrLongAsDouble(dictionary["elapsed_time"]);
				float remainingTime = (float)DoubleOrLongAsDouble(dictionary["remaining_time"]);
				
				if(UpdatePublishTimes != null) UpdatePublishTimes(elapsedTime, remainingTime);
			}
		}
	}
	
	private void NicoNicoDidReceiveCommentInPublishing(string json) {
		if (json != null && json.Length > 0) {
			NicoNicoPublisher.Comment	comment		= new NicoNicoPublisher.Comment(json);
			if(ReceivedCommentInPublishing != null) ReceivedCommentInPublishing(comment);
		}
	}

	private void NicoNicoDidReceiveCommentWhileDisconnectedInPublishing(string json) {
		if (json != null && json.Length > 0) {
			NicoNicoPublisher.Comment	comment		= new NicoNicoPublisher.Comment(json);
			if(ReceivedCommentWhileDisconnectedInPublishing != null) ReceivedCommentWhileDisconnectedInPublishing(comment);
		}
	}
	
	private void NicoNicoPublisherDidPostBroadcasterComment(string json) {
		// すでに投稿禁止だったら onFail に飛ばす。
		if (json != null && json.Length > 0) {
			NicoNicoDidFailWithError(json);
		} else {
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
				User user =  new User(dictionary);
				if(FinishedAuthentication != null) FinishedAuthentication(user);
			}
		}
	}
	#endregion
}
#pragma warning restore 0414
