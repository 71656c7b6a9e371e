namespace NicoNicoNative
{
    // The Java package of the device's SDK.
    internal static class JavaPackage
    {
        public const string Name = "jp.nicovideo.android.sdk";
    }
}
