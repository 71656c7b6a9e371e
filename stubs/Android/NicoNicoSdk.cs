// Stand-in for the device's NicoNico SDK Java classes (jp.nicovideo.android.sdk: NicoNico, its ConfigurationMode, the Unity binding's UnityWrapper with its camera and publish wrappers): in-memory state; answers go to the "NicoNico" object by Host.UnitySendMessage on the next frame.
using System.Text.Json;
using UnityEngine;

namespace jp.nicovideo.android.sdk
{
    [JavaClass("jp.nicovideo.android.sdk.NicoNico")]
    public static class NicoNico
    {
        public static bool Enabled;

        public static bool isEnabled() { return Enabled; }

        [JavaClass("jp.nicovideo.android.sdk.NicoNico$ConfigurationMode")]
        public enum ConfigurationMode
        {
            Debug,
            Release
        }
    }
}

namespace jp.nicovideo.android.sdk.bindings.unity
{
    [JavaClass("jp.nicovideo.android.sdk.bindings.unity.UnityWrapper")]
    public class UnityWrapper
    {
        public static UnityWrapper Shared = new UnityWrapper();

        public string ClientId;
        public string Features;
        public string Request;
        public NicoNico.ConfigurationMode Mode;
        public int Width;
        public int Height;
        public int SampleRate;
        public int DrawnFrames;
        public int AudioSamples;
        public bool Paused;
        public object Account = new { user_id = "1", nickname = "guest", thumbnail_url = "http://thumbnails.example/1.jpg", thumbnail_small_url = "http://thumbnails.example/1s.jpg", premium = false };
        public CameraWrapper Camera = new CameraWrapper();
        PublishWrapper publish;
        string user;
        bool view;
        bool childView;
        int framesPerSecond = 30;
        int comments;
        float started;

        public static UnityWrapper getSharedInstance() { return Shared; }

        public void initNicoNicoSdk(object activity, string clientId, string clientSecret, NicoNico.ConfigurationMode mode, string features, string frameworkVersion, int width, int height, int sampleRate, int channels)
        {
            this.ClientId = clientId;
            this.Mode = mode;
            this.Features = features;
            this.SampleRate = sampleRate;
            this.onScreenSizeChange(width, height);
        }

        public CameraWrapper getCameraWrapper() { return this.Camera; }

        public PublishWrapper getPublishWrapper() { return this.publish; }

        public string getVersion() { return "1.0"; }

        public int getFramesPerSecond() { return this.framesPerSecond; }

        public void setFramesPerSecond(int value) { this.framesPerSecond = value; }

        public bool isViewVisible() { return this.view; }

        public bool isChildViewVisible() { return this.childView; }

        public bool showPublishView(string json) { return this.Open(json); }

        public bool showPortalView(string json) { return this.Open(json); }

        public bool showPublishMenu() { return this.Open("menu"); }

        bool Open(string request)
        {
            if (this.view)
            {
                return false;
            }
            this.Request = request;
            this.view = true;
            Send("WillShowView");
            Send("DidShowView");
            return true;
        }

        public void authenticate()
        {
            this.user = JsonSerializer.Serialize(this.Account);
            Send("DidFinishAuthentication", this.user);
        }

        public void destroySession() { this.user = null; }

        public string getCurrentUser() { return this.user; }

        public void onEndDraw() { this.DrawnFrames++; }

        public void onPause() { this.Paused = true; }

        public void onResume() { this.Paused = false; }

        public void onScreenSizeChange(int width, int height)
        {
            this.Width = width;
            this.Height = height;
        }

        public int getNumberOfRequiredAudioSamples(float deltaTime) { return (int)(deltaTime * this.SampleRate); }

        public void onUpdateAudioData(float[] left, float[] right) { this.AudioSamples += left.Length; }

        // What the SDK's views and broadcast send (a test plays the user's and the server's part).
        public void HideView()
        {
            this.view = false;
            Send("WillHideView");
            Send("DidHideView");
        }

        public void ShowChildView()
        {
            this.childView = true;
            Send("WillShowChildView");
            Send("DidShowChildView");
        }

        public void ChangeChildView(Rect from, Rect to)
        {
            Send("WillChangeChildView", new { x = to.x, y = to.y, width = to.width, height = to.height });
            Send("DidChangeChildView", new { x = from.x, y = from.y, width = from.width, height = from.height });
        }

        public void HideChildView()
        {
            this.childView = false;
            Send("WillHideChildView");
            Send("DidHideChildView");
        }

        public void ReadyForPublishing(object program)
        {
            this.publish = new PublishWrapper();
            Send("ReadyForPublishing", program);
        }

        public void BeginWaitingForPublishing() { Send("DidBeginWaitingForPublishing"); }

        public void StartPublishing()
        {
            this.Camera.Running = true;
            this.started = Time.time;
            Send("DidStartPublishing");
        }

        public void PausePublishing() { Send("DidPausePublishing"); }

        public void FinishPublishing()
        {
            this.publish = null;
            this.Camera.Running = false;
            Send("DidFinishPublishing");
        }

        public void UpdateProgramStatistics(object statistics) { Send("DidUpdateProgramStatistics", statistics); }

        public void UpdatePublishTimes(float elapsed, float remaining) { Send("DidUpdatePublishTimes", new { elapsed_time = elapsed, remaining_time = remaining }); }

        public void ReceiveComment(object comment, bool whileDisconnected) { Send(whileDisconnected ? "DidReceiveCommentWhileDisconnectedInPublishing" : "DidReceiveCommentInPublishing", comment); }

        public void PostBroadcasterComment(object refusedCode) { Send("PublisherDidPostBroadcasterComment", refusedCode == null ? "" : Error("publish", refusedCode, "comment not posted", "")); }

        public void FailWithError(string domain, object code, string description, string reason) { Send("DidFailWithError", Error(domain, code, description, reason)); }

        // What the device's user and the live server do when the example asks, from the stand-in's own state.
        public void StartProgram()
        {
            this.HideView();
            this.ReadyForPublishing(this.Request);
            this.BeginWaitingForPublishing();
            this.StartPublishing();
        }

        public void Comment(string text) { this.ReceiveComment(new { no = ++this.comments, text }, false); }

        public void Report()
        {
            float elapsed = Time.time - this.started;
            this.UpdateProgramStatistics(new { comments = this.comments, frames = this.DrawnFrames, audio_samples = this.AudioSamples });
            this.UpdatePublishTimes(elapsed, 1800 - elapsed);
        }

        static string Error(string domain, object code, string description, string reason) { return JsonSerializer.Serialize(new { domain, code, description, reason }); }

        static void Send(string callback, object payload = null)
        {
            Host.UnitySendMessage("NicoNico", "NicoNico" + callback, payload == null ? "" : payload as string ?? JsonSerializer.Serialize(payload));
        }
    }

    [JavaClass("jp.nicovideo.android.sdk.bindings.unity.CameraWrapper")]
    public class CameraWrapper
    {
        public bool Running;
        public bool AudioSupported = true;
        bool audioOnly;
        bool previewVisible;
        int framesPerSecond = 30;
        int gravity;
        int borderColor = -1;
        float gain = 1f;
        float margin;
        float x;
        float y;
        float width;
        float height;
        float borderWidth;

        public bool isRunning() { return this.Running; }

        public bool isVideoRecordingSupported() { return true; }

        public bool isAudioRecordingSupported() { return this.AudioSupported; }

        public int getFramesPerSecond() { return this.framesPerSecond; }

        public void setFramesPerSecond(int value) { this.framesPerSecond = value; }

        public float getMicrophoneGain() { return this.gain; }

        public void setMicrophoneGain(float value) { this.gain = value; }

        public bool isAudioOnly() { return this.audioOnly; }

        public void setAudioOnly(bool value) { this.audioOnly = value; }

        public bool isPreviewVisible() { return this.previewVisible; }

        public void setPreviewVisible(bool value) { this.previewVisible = value; }

        public int getPreviewGravity() { return this.gravity; }

        public void setPreviewGravity(int value) { this.gravity = value; }

        public float getPreviewMargin() { return this.margin; }

        public void setPreviewMargin(float value) { this.margin = value; }

        public float getPreviewPositionX() { return this.x; }

        public void setPreviewPositionX(float value) { this.x = value; }

        public float getPreviewPositionY() { return this.y; }

        public void setPreviewPositionY(float value) { this.y = value; }

        public float getPreviewWidth() { return this.width; }

        public void setPreviewWidth(float value) { this.width = value; }

        public float getPreviewHeight() { return this.height; }

        public void setPreviewHeight(float value) { this.height = value; }

        public float getPreviewBorderWidth() { return this.borderWidth; }

        public void setPreviewBorderWidth(float value) { this.borderWidth = value; }

        public int getPreviewBorderColor() { return this.borderColor; }

        public void setPreviewBorderColor(int a, int r, int g, int b) { this.borderColor = a << 24 | r << 16 | g << 8 | b; }
    }

    // Handed to the game once a program is ready; the game calls nothing on it.
    [JavaClass("jp.nicovideo.android.sdk.bindings.unity.PublishWrapper")]
    public class PublishWrapper
    {
    }
}
