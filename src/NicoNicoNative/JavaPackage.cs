namespace NicoNicoNative
{
	// The Java package of the device's SDK.
	internal static class JavaPackage
	{
	}
}
