/*
 * Holds the SDK feature switches as a Unity asset and flattens them into a JSON string for the
 * native SDK. NicoNicoImplementationAndroid loads the asset by the resource name NicoNicoFeatures
 * and passes ToJSON's result to the Java initialiser. Warning 0414 (field assigned but never read)
 * is silenced across the file, because the serialized fields are only read by ToJSON.
 */
#pragma warning disable 0414
using UnityEngine;
using System.Collections.Generic;
using NicoNicoMiniJSON;

/**
 * ニコニコSDKの機能を設定するクラス
 */

public class NicoNicoFeatures : ScriptableObject
{
	/**
	 * サービス情報
	 */
	public enum Services {
		/// <summary>
		/// The explicit values 1 and 2 are what ToJSON sends after the int cast. Changing them
		/// changes the serialized AvailableServices number.
		/// </summary>
		Nicolive = 1, /*ニコ生サービスに対応する*/
		Nicovideo = 2, /*ニコ動サービスに対応する*/
	};

	/**
	 * サービス情報 
	 */
	public Services AvaiableServices = Services.Nicolive;

	public bool ShouldInterruptOtherAudio = true;
		
	public bool SupportsAuxiliaryAudioInput = false;

	/// <summary>
	/// The default is 256 * 1024 * 1024 = 268435456, which fits in an int and is sent as a plain
	/// number.
	/// </summary>
	public int StorageFreeSpaceLimit = 256 * 1024 * 1024;

	/**
	 * SDKが持つバックグラウンドアップロードの機能を使うかどうか
	 */
	public bool EnableBackgroundUpload = true;

	public bool ShouldAutoResumeUploading = true;

	/**
	 * 最大取得件数
	 */
	public int MaxCapacityForLiveComments = 200;
	
	public bool EnableRenderingCommentsForPublish = true;
	public bool ShouldGenerateDummyCommentsForPublishing = false;
	public bool PermittedRecordingCameraForPublishing = true;
	public bool ShouldShowAccountSignupButton = false;

	/**
	 * SNS連携するかどうか
	 */
	public bool EnableShareTwitter = false;
	public bool EnableShareFacebook = false;
	public bool EnableShareYouTube = false;

	/// <summary>
	/// Empty strings are serialized as-is, so these keys are always present in the JSON even when
	/// sharing is disabled.
	/// </summary>
	public string TwitterClientId = string.Empty;
	public string TwitterClientSecret = string.Empty;
	public string FacebookClientId = string.Empty;
	public string FacebookClientSecret = string.Empty;
	public string YouTubeClientId = string.Empty;
	public string YouTubeClientSecret = string.Empty;

	/// <summary>
	/// ToJSON sends the member names via ToString ("strict" or "permissive"), not the ordinals.
	/// Renaming a member changes the JSON value.
	/// </summary>
	public enum SupportValidationPolicy {
		strict,
		permissive,
	};
	
	/**
	 * iOS機種制限ポリシー（strict:制限あり / permissive:制限解除）
	 */
	public SupportValidationPolicy SupportValidationPolicyForIOS = SupportValidationPolicy.permissive;

	/**
	 * Android機種制限ポリシー（strict:制限あり / permissive:制限解除）
	 */
	public SupportValidationPolicy SupportValidationPolicyForAndroid = SupportValidationPolicy.strict;


	/// <summary>
	/// Builds a fresh dictionary on each call. Its JSON key for AvaiableServices is spelled
	/// AvailableServices, so the field name and the key differ.
	/// </summary>
	public string ToJSON() 
	{
		// Dictionary.Add throws on a repeated key, so each key below must stay unique. The enum is
		// added as an int, the policies as strings, and the rest as bools, ints and strings.
		var dict = new Dictionary<string, object>();
		
		// プロパティ
		dict.Add( "AvailableServices", (int)AvaiableServices );
		dict.Add( "ShouldShowAccountSignupButton", ShouldShowAccountSignupButton );

		dict.Add( "SupportsAuxiliaryAudioInput", SupportsAuxiliaryAudioInput );
		dict.Add( "ShouldInterruptOtherAudio", ShouldInterruptOtherAudio );

		dict.Add( "StorageFreeSpaceLimit", StorageFreeSpaceLimit );
		dict.Add( "EnableBackgroundUpload", EnableBackgroundUpload );
		dict.Add( "ShouldAutoResumeUploading", ShouldAutoResumeUploading );
		dict.Add( "MaxCapacityForLiveComments", MaxCapacityForLiveComments );
		dict.Add( "EnableRenderingCommentsForPublish", EnableRenderingCommentsForPublish );
		dict.Add( "ShouldGenerateDummyCommentsForPublishing", ShouldGenerateDummyCommentsForPublishing );
		dict.Add( "PermittedRecordingCameraForPublishing", PermittedRecordingCameraForPublishing );

		dict.Add("EnableShareTwitter", EnableShareTwitter);
		dict.Add("TwitterClientId", TwitterClientId);
		dict.Add("TwitterClientSecret", TwitterClientSecret);

		dict.Add("EnableShareFacebook", EnableShareFacebook);
		dict.Add("FacebookClientId", FacebookClientId);
		dict.Add("FacebookClientSecret", FacebookClientSecret);

		dict.Add("EnableShareYouTube", EnableShareYouTube);
		dict.Add("YouTubeClientId", YouTubeClientId);
		dict.Add("YouTubeClientSecret", YouTubeClientSecret);
	
		// Enum names, not numbers, are written here, unlike Services above.
		dict.Add( "SupportValidationPolicyForIOS", SupportValidationPolicyForIOS.ToString() );
		dict.Add( "SupportValidationPolicyForAndroid", SupportValidationPolicyForAndroid.ToString() );

		// FrameworkType
		dict.Add("FrameworkType", "unity" + Application.unityVersion);

		// Serializing
		return Json.Serialize( dict ); 
	}
}
#pragma warning restore 0414
