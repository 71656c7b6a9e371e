/**
 * AVCaptureSession　を管理するクラス
 * 
 * iOS６、Androidには対応
 * iOS7 以降はNiconiPublisher で 管理するので使わないこと
 */

using UnityEngine;

/**
 * カメラの録画に関するクラス
 */
public abstract class NicoNicoCamera
{
	/**
	 * カメラのプレビューウィンドウの縦あるいは横の座標の値がマイナスのパーセント値であることをしめす
	 * 例) 下から20%, 右から10%の場合は PositionX = -3.4028235E+38f, PositionY = 20f, 
	 */
	public const float PreviewPositionNegative = float.MinValue;
	
	/**
	 * カメラが動いているときに YES
	 */
	public abstract bool IsRunning{ get; }
	
	/**
	 * カメラを起動
	 */
	public abstract void StartSession();

	/**
	 * カメラを終了
	 */
	public abstract void StopSession();
	
	/**
	 * カメラの録画中は YES
	 */
	public abstract bool IsRecording { get; }
	/**
	 * カメラの録画をサポートしている場合は YES
	 */
	public abstract bool IsVideoRecordingSupported { get; }
	/**
	 * 毎秒のフレーム数を取得、セット
	 */
	public abstract int FramesPerSecond { get; set; }

	/**
	 * オーディオの録画をサポートしている場合は YES
	 */
	public abstract bool IsAudioRecordingSupported { get; }
	/**
	 * マイクロフォンのゲインを取得、セット
	 */
	public abstract float MicrophoneGain { get; set; }
	/**
	 * マイクロフォンのミュートを取得、セット
	 */	
#pragma warning disable 0108	
	public abstract bool IsMicrophoneMuted { get; set; }
#pragma warning restore 0108	
	
	/**
	 * AUDIO ONLY をセット、取得する。
	 * 残念ながら現行の実装ではこの制限を解除できない。
	 * ただし、RTMP のポートでせっていした場合はリレーサーバからこの制限を解除できる
	 */
	public abstract bool IsAudioOnly { get; set; }

	/**
	 * カメラのプレビューウィンドウを表示する・しない
	 */
	public abstract bool IsPreviewVisible { get; set; }
	/**
	 * カメラのプレビューウィンドウの置く位置
	 */
	public enum PreviewGravity
	{
		TopLeft,
		TopRight,
		BottomLeft,
		BottomRight,
	};
	/**
	 * カメラのプレビューウィンドウの置く位置をセット・取得
	 */
	public abstract PreviewGravity CameraPreviewGravity { get; set; }
	/**
	 * プレビューウィンドウが置く位置のスクリーンから距離をセット・取得
	 */
	public abstract float PreviewMargin { get; set; }
	/**
	 * プレビューウィンドウの横位置をセット・取得
	 */
	public abstract float PreviewPositionX { get; set; }
	/**
	 * プレビューウィンドウの縦位置をセット・取得
	 */
	public abstract float PreviewPositionY { get; set; }
	/**
	 * プレビューウィンドウの横サイズをセット・取得
	 */
	public abstract float PreviewWidth { get; set; }
	/**
	 * プレビューウィンドウの縦サイズをセット・取得
	 */
	public abstract float PreviewHeight { get; set; }
	/**
	 * プレビューウィンドウの外枠(もしくはボーダー)の幅をセット・取得
	 * @note iOSではサポートされない
	 */
	public abstract float PreviewBorderWidth { get; set; }
	/**
	 * プレビューウィンドウの外枠(もしくはボーダー)の色をセット・取得
	 * @note iOSではサポートされない
	 */
	public abstract Color PreviewBorderColor { get; set; }
	
	/**
	 * プレビューウィンドウにTexture2Dを貼り付けてそこにカメラの画像を書き出す。
	 * @note iOSではサポートされない
	 */
	public abstract Texture2D PreviewTextureId{ set; }

	public abstract bool CheckCameraRecordingPermission();

	public abstract bool CheckMicrophoneRecordingPermission();
}
