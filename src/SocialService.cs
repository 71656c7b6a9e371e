/*
 * Shares images or text through a static Java helper loaded once in the static constructor,
 * passing the social type as its integer value.
 */
using UnityEngine;


public class SocialService
{
	private static AndroidJavaClass androidNative;

	static SocialService()
	{
		SocialService.androidNative = new AndroidJavaClass("jp.tortatra.util.Native");
	}

	public static void PostImageWithMessage(SocialTypes type, string imageData, string message)
	{
		// Without the Twitter app installed, Twitter falls back to the web intent with only the
		// message; the image is dropped.
		if (type == SocialTypes.Twitter && !Native.CheckInstallPackage("com.twitter.android"))
		{
			TwitterService.PostToWall(message);
		}
		else
		{
			SocialService.androidNative.CallStatic("postImageWithMessage", new object[]
			{
				(int)type,
				imageData,
				message
			});
		}
	}

	public static void PostText(SocialTypes type, string message)
	{
		SocialService.androidNative.CallStatic("postText", new object[]
		{
			(int)type,
			message
		});
	}
}
