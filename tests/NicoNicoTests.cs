/*
 * Tests the NicoNico component against a new UnityWrapper that each test installs as
 * UnityWrapper.Shared. The tests read what the component sent through the wrapper's properties and
 * fire callbacks through its methods. The class does not derive from GameTest, so its constructor
 * resets the host, enables the SDK and registers a NicoNicoFeatures asset. Callbacks raised on the
 * wrapper reach subscribers only after Host.Step. The tests use this to check both the order of
 * events and that nothing arrives early.
 */
using System.Collections.Generic;
using System.Linq;
using jp.nicovideo.android.sdk.bindings.unity;
using UnityEngine;
using Xunit;
using Sdk = jp.nicovideo.android.sdk.NicoNico;

public class NicoNicoTests
{
    /// <summary>
    /// xUnit creates a new class instance per test, so every test gets its own wrapper as the
    /// shared one.
    /// </summary>
    readonly UnityWrapper sdk = UnityWrapper.Shared = new UnityWrapper();
    /// <summary>
    /// Records event names in the order they are raised, for the order checks.
    /// </summary>
    readonly List<string> seen = new List<string>();

    public NicoNicoTests()
    {
        Host.Reset();
        Sdk.Enabled = true;
        Resources.Register("NicoNicoFeatures", ScriptableObject.CreateInstance<NicoNicoFeatures>());
    }

    /// <summary>
    /// Gives x,y,width,height. For example, Rect(10, 20, 300, 400.5) gives "10,20,300,400.5".
    /// </summary>
    static string Frame(Rect r) { return r.x + "," + r.y + "," + r.width + "," + r.height; }

    [Fact]
    public void StartUpInitialisesTheSdkOnlyWhenEnabled()
    {
        Sdk.Enabled = false;
        NicoNico n = NicoNico.SharedInstance;
        // With the SDK disabled, SharedInstance still returns a component. It is not enabled, has
        // no camera, sends no features and logs the notice.
        Assert.False(n.IsEnabled);
        Assert.Null(n.Camera);
        Assert.Null(sdk.Features);
        Assert.Contains("NicoNico is not enabled.", Host.Log);

        Host.Reset();
        Sdk.Enabled = true;
        // The component is added while its object is inactive, so clientId and the mode are set
        // before activation starts it.
        GameObject scene = new GameObject("NicoNico");
        scene.SetActive(false);
        NicoNico placed = scene.AddComponent<NicoNico>();
        placed.clientId = "app";
        placed.configurationMode = NicoNico.ConfigurationMode.Release;
        scene.SetActive(true);
        n = NicoNico.SharedInstance;
        // SharedInstance returns the component already in the scene rather than creating one.
        Assert.Same(placed, n);
        Assert.True(n.IsEnabled);
        Assert.Equal("app", sdk.ClientId);
        Assert.Equal(Sdk.ConfigurationMode.Release, sdk.Mode);
        Assert.Contains("\"AvailableServices\":1", sdk.Features);
        Assert.Contains("\"FrameworkType\":\"unity" + Application.unityVersion + "\"", sdk.Features);
        Assert.Equal("NicoNicoCameraAndroid", n.Camera.GetType().Name);
        Assert.Equal("1.0", n.Version);
        Assert.DoesNotContain("NicoNico is not enabled.", Host.Log);
        Host.SetScreen(480, 800);
        // The screen size reaches the SDK only on the next step.
        Host.Step();
        Assert.Equal(new[] { 480, 800 }, new[] { sdk.Width, sdk.Height });
    }

    [Fact]
    public void LoginRaisesTheUserUntilTheSessionIsDestroyed()
    {
        NicoNico n = NicoNico.SharedInstance;
        NicoNico.User user = null;
        n.FinishedAuthentication += u => user = u;
        sdk.Account = new { user_id = "42", nickname = "ayu", thumbnail_url = "big", thumbnail_small_url = "small", premium = true };
        Assert.Null(n.CurrentUser);
        n.Authenticate();
        // Authenticate raises nothing by itself. The user arrives on the next step, built from the
        // account fields.
        Assert.Null(user);
        Host.Step();
        Assert.Equal(new object[] { "42", "ayu", "big", "small", true }, new object[] { user.UserId, user.NickName, user.ThumbnailURL, user.ThumbnailSmallURL, user.IsPremium });
        Assert.Equal("ayu", n.CurrentUser.NickName);
        n.DestroySession();
        // DestroySession clears CurrentUser.
        Assert.Null(n.CurrentUser);
    }

    [Fact]
    public void ViewsOpenAndTheirCallbacksRaiseEvents()
    {
        NicoNico n = NicoNico.SharedInstance;
        n.WillOpenView += () => this.seen.Add("will open");
        n.OpenedView += () => this.seen.Add("opened");
        n.WillCloseView += () => this.seen.Add("will close");
        n.ClosedView += () => this.seen.Add("closed");
        n.WillOpenChildView += () => this.seen.Add("will open child");
        n.OpenedChildView += () => this.seen.Add("opened child");
        n.WillChangeSizeChildView += r => this.seen.Add("to " + Frame(r));
        n.ChangedSizeChildView += r => this.seen.Add("from " + Frame(r));
        n.WillCloseChildView += () => this.seen.Add("will close child");
        n.ClosedChildView += () => this.seen.Add("closed child");

        Assert.True(n.ShowPublishView("title", "about", new List<string> { "horror" }));
        Assert.Equal("{\"title\":\"title\",\"description\":\"about\",\"uneditableTags\":[\"horror\"]}", sdk.Request);
        // The publish view request is sent as JSON at once, but no event is raised before a step.
        Assert.Empty(this.seen);
        Host.Step();
        Assert.True(n.IsViewVisible);
        // The menu cannot open while a view is visible.
        Assert.False(n.ShowPublishMenu());
        sdk.ShowChildView();
        Host.Step();
        Assert.True(n.IsChildViewVisible);
        // WillChangeSizeChildView receives the second rect and ChangedSizeChildView the first, as
        // the expected "to" and "from" entries show.
        sdk.ChangeChildView(new Rect(0, 0, 100, 200), new Rect(10, 20, 300, 400.5f));
        sdk.HideChildView();
        sdk.HideView();
        Host.Step();
        Assert.False(n.IsViewVisible || n.IsChildViewVisible);
        Assert.Equal(new[] { "will open", "opened", "will open child", "opened child", "to 10,20,300,400.5", "from 0,0,100,200", "will close child", "closed child", "will close", "closed" }, this.seen);

        Assert.True(n.ShowPortalView(new List<string> { "live" }));
        // A portal view request still carries an empty title, an empty description and empty tags.
        Assert.Equal("{\"pickupContents\":[\"live\"],\"title\":\"\",\"description\":\"\",\"uneditableTags\":[]}", sdk.Request);
        sdk.HideView();
        Assert.True(n.ShowPublishMenu());
        // Once the wrapper hides the view, the menu opens and its request is the plain string
        // "menu".
        Assert.Equal("menu", sdk.Request);
    }

    [Fact]
    public void BroadcastCallbacksRaiseEventsAndSwitchTheFeeds()
    {
        new GameObject("Listener").AddComponent<AudioListener>();
        NicoNico n = NicoNico.SharedInstance;
        NicoNicoPublisher publisher = null;
        NicoNicoPublisher.Program.Statistics statistics = null;
        n.ReadyForPublishing += p => publisher = p;
        n.BeginWaitingForPublishing += () => this.seen.Add("waiting");
        n.StartedPublishing += () => this.seen.Add("started");
        n.PausedPublishing += () => this.seen.Add("paused");
        n.StoppedPublishing += () => this.seen.Add("stopped");
        n.UpdateProgramStatistics += s => statistics = s;
        n.UpdatePublishTimes += (elapsed, remaining) => this.seen.Add("times " + elapsed + " " + remaining);
        n.ReceivedCommentInPublishing += c => this.seen.Add("comment " + c.Data["text"]);
        n.ReceivedCommentWhileDisconnectedInPublishing += c => this.seen.Add("missed " + c.Data["text"]);
        n.PostedBroadcasterComment += () => this.seen.Add("posted");
        n.FailedError += (domain, code, description, reason) => this.seen.Add(string.Join(" ", "error", domain, code, description, reason));

        sdk.ReadyForPublishing(new { title = "live" });
        sdk.BeginWaitingForPublishing();
        Host.Step();
        Assert.Equal("live", publisher.PublishProgram.Data["title"]);
        Assert.Same(publisher, n.Publisher);
        sdk.StartPublishing();
        Host.Run(0.1f);
        int frames = sdk.DrawnFrames, samples = sdk.AudioSamples;
        // 0.1 s of host time must push at least 3 frames and 3 × 1470 = 4410 audio samples.
        Assert.True(frames >= 3 && samples >= 3 * 1470);
        Assert.True(n.Camera.IsRunning);

        sdk.UpdateProgramStatistics(new { viewers = 3 });
        sdk.UpdatePublishTimes(1.5f, 30);
        sdk.ReceiveComment(new { text = "hi" }, false);
        sdk.ReceiveComment(new { text = "yo" }, true);
        sdk.PostBroadcasterComment(null);
        // A null result counts as posted. "closed" raises FailedError with domain publish, code
        // "closed".GetHashCode(), description "comment not posted" and reason closed.
        sdk.PostBroadcasterComment("closed");
        sdk.FailWithError("net", 7, "lost", "timeout");
        sdk.PausePublishing();
        Host.Step();
        Assert.Equal(3L, statistics.Data["viewers"]);
        Assert.Same(statistics, n.Publisher.PublishProgram.ProgramStatistics);
        // While paused, audio samples stop but frames keep being drawn.
        Assert.Equal(samples, sdk.AudioSamples);
        Assert.True(sdk.DrawnFrames > frames);

        sdk.FinishPublishing();
        Host.Step();
        frames = sdk.DrawnFrames;
        Host.Run(0.1f);
        // After FinishPublishing, neither frames nor samples advance, and Publisher is cleared.
        Assert.Equal(frames, sdk.DrawnFrames);
        Assert.Equal(samples, sdk.AudioSamples);
        Assert.Null(n.Publisher);
        Host.Pause();
        // Host pause and resume are passed on to the SDK.
        Assert.True(sdk.Paused);
        Host.Resume();
        Assert.False(sdk.Paused);
        Assert.Equal(new[] { "waiting", "started", "times " + 1.5f + " 30", "comment hi", "missed yo", "posted", "error publish " + "closed".GetHashCode() + " comment not posted closed", "error net 7 lost timeout", "paused", "stopped" }, this.seen);
    }

    [Fact]
    public void CameraSettingsReachTheSdkAndReadBack()
    {
        NicoNicoCamera c = NicoNico.SharedInstance.Camera;
        c.FramesPerSecond = 24;
        c.MicrophoneGain = 0.5f;
        c.IsAudioOnly = true;
        c.IsPreviewVisible = true;
        c.CameraPreviewGravity = NicoNicoCamera.PreviewGravity.BottomRight;
        c.PreviewMargin = 2;
        c.PreviewPositionX = NicoNicoCamera.PreviewPositionNegative;
        c.PreviewPositionY = 20;
        c.PreviewWidth = 30;
        c.PreviewHeight = 40;
        c.PreviewBorderWidth = 0.01f;
        c.PreviewBorderColor = new Color(1f, 0.2f, 0f, 0.6f);
        Assert.Equal(new object[] { 24, 0.5f, true, true, NicoNicoCamera.PreviewGravity.BottomRight, 2f, NicoNicoCamera.PreviewPositionNegative, 20f, 30f, 40f, 0.01f },
            new object[] { c.FramesPerSecond, c.MicrophoneGain, c.IsAudioOnly, c.IsPreviewVisible, c.CameraPreviewGravity, c.PreviewMargin, c.PreviewPositionX, c.PreviewPositionY, c.PreviewWidth, c.PreviewHeight, c.PreviewBorderWidth });
        Color color = c.PreviewBorderColor;
        Assert.Equal(new[] { 1f, 0.2f, 0f, 0.6f }, new[] { color.r, color.g, color.b, color.a });
        // The colour is packed as ARGB bytes: alpha 0.6 × 255 = 153 (0x99), red 0xFF, green 0.2 ×
        // 255 = 51 (0x33), blue 0. That gives 0x99FF3300.
        Assert.Equal(unchecked((int)0x99FF3300), sdk.Camera.getPreviewBorderColor());
        // BottomRight reaches the SDK as 3.
        Assert.Equal(3, sdk.Camera.getPreviewGravity());
        Assert.False(c.IsRunning);
        Assert.True(c.IsVideoRecordingSupported && c.IsAudioRecordingSupported);
        sdk.Camera.AudioSupported = false;
        // Audio support is read from the SDK camera each time, so changing its flag changes the
        // answer.
        Assert.False(c.IsAudioRecordingSupported);
        Assert.False(c.CheckMicrophoneRecordingPermission());
    }

    [Fact]
    public void UiShowsTheFlippedBannerAndTheLastEvents()
    {
        NicoNicoUI ui = new GameObject("NicoUI").AddComponent<NicoNicoUI>();
        Host.Step();
        Texture2D banner = new Texture2D(1, 2);
        banner.SetPixels(new[] { Color.white, Color.black });
        ui.backgroundTexture = banner;
        ui.FlipTexture();
        // FlipTexture reverses the row order, so a white-over-black 1×2 image becomes black over
        // white.
        Assert.Equal(new[] { Color.black, Color.white }, banner.GetPixels());

        for (int i = 0; i < 12; i++)
        {
            sdk.UpdatePublishTimes(i, 60 - i);
        }
        sdk.authenticate();
        Host.Step();
        string[] lines = GUI.Shown.Single().Split('\n');
        // Twelve time updates plus one login make 13 events. Only the last 10 are shown, so i = 0
        // to 2 drop out and the first line is the update for i = 3 (3, 57).
        Assert.Equal(10, lines.Length);
        Assert.EndsWith(" UpdatePublishTimes 3 57", lines[0]);
        Assert.EndsWith(" FinishedAuthentication guest", lines[9]);
    }
}
