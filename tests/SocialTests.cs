/*
 * Exercises Facebook, Google Play Games, Game Center, sharing and other device calls through the
 * Native, FacebookNative and GooglePlusNative bridges. Each bridge records its calls in a Calls
 * list as "name:argument|…" strings, and switches such as Offline, SignInSucceeds and
 * InstalledApps choose how it answers. The constructor resets all three before each test. Click
 * presses OnGUI debug buttons and Press sends NGUI button messages, and both run frames afterwards
 * so answers are handled before the asserts.
 */
using System;
using System.Linq;
using jp.tortatra.services.social.facebook;
using jp.tortatra.services.social.google;
using UnityEngine;
using Xunit;
using Device = jp.tortatra.util.Native;

public class SocialTests : GameTest
{
    public SocialTests()
    {
        Device.Reset();
        FacebookNative.Reset();
        GooglePlusNative.Reset();
    }

    // Clicks an OnGUI button, then runs the frame that delivers the device's answer.
    static void Click(string label)
    {
        Scene.ShowDebuger();
        // Click returns false when no button with that label is drawn in the frame, and the
        // message names the missing label.
        Assert.True(Scene.Click(label), label + " is not drawn");
        Host.Step();
    }

    // A tap on an NGUI row, as NGUI's UIButtonMessage sends it.
    static void Press(UIButtonMessage button)
    {
        // The message is sent directly to the button's target, and two frames then run before the
        // caller asserts.
        button.target.SendMessage(button.functionName, button.gameObject);
        Host.Step();
        Host.Step();
    }

    static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    [Fact]
    public void FacebookAccountScoresRequestsAndPosts()
    {
        Launch();
        FacebookOperationResult result = null;
        GameManager.Service.Facbook.GetMe((u, r) => result = r);
        Scene.Wait(1f);
        // Before login, GetMe answers within a second with the not-logged-in error.
        Assert.Equal("Not logged in.", result.Error.Message);
        // The completed request's time-out no longer runs, so the next one waits its own five seconds.
        result = null;
        FacebookNative.Offline = true;
        GameManager.Service.Facbook.GetMe((u, r) => result = r);
        Scene.Wait(4.9f);
        Assert.Null(result);
        Scene.Wait(0.2f);
        // Worked timing: no result at 4.9 s, and a time-out by 5.1 s, so the limit is five
        // seconds.
        Assert.Equal("Time out.", result.Error.Message);
        Assert.False(result.IsSucceeded);
        // My score and the friends' scores each time out on their own.
        FacebookOperationResult mine = null, friends = null;
        GameManager.Service.Facbook.GetMyScore((s, r) => mine = r);
        Scene.Wait(2f);
        GameManager.Service.Facbook.GetFriendScores((s, r) => friends = r);
        Scene.Wait(3.1f);
        // The score request started at 0 s and the friends request at 2 s. At 5.1 s only the first
        // has timed out, and by 7.1 s the second has too, each five seconds after its own start.
        Assert.Equal("Time out.", mine.Error.Message);
        Assert.Null(friends);
        Scene.Wait(2f);
        Assert.Equal("Time out.", friends.Error.Message);
        FacebookNative.Offline = false;

        Scene.ShowDebuger();
        FacebookDebugPanel panel = Find<FacebookDebeger>().Panel;
        Click("FacebookDebeger");
        Click("Login");
        Click(" GetAccessToken");
        Assert.Contains("Token:facebook-access-token", GUI.Shown);
        Click(" GetMe");
        // After login, GetMe fills the panel's name, ID, app-user flag and score fields.
        Assert.Equal("YamadaTaro 100001 YES 0", string.Join(" ", panel.UserName.text, panel.UID.text, panel.IsAppUser.text, panel.Score.text));
        Click(" GetScore");
        Assert.Equal("30", panel.Score.text);
        Click("GetFriends");
        Click("ShowProfile");
        FacebookRankingItem[] rows = panel.UsersGrid.GetComponentsInChildren<FacebookRankingItem>();
        // Friend rows are numbered 1 to 3 in falling score order: 80, 55, 30.
        Assert.Equal("1SatoHanako80 2SuzukiJiro55 3YamadaTaro30", string.Join(" ", rows.Select(r => r.No.text + r.Name.text + r.Score.text)));
        Press(rows[1].GetComponent<UIButtonMessage>());
        // Pressing the second row shows that friend's name and score in the panel.
        Assert.Equal("SuzukiJiro 55", panel.UserName.text + " " + panel.Score.text);
        Assert.True(Scene.TypeText("120"));
        Click(" PostScore");
        Click(" GetScore");
        // TypeText enters 120 as the score to post, and GetScore then reads back the posted value.
        Assert.Equal("120", panel.Score.text);

        Click("GetAppRequest");
        Click("ShowAppRequests");
        FacebookAppRequestsItem[] requests = panel.MessageGrid.GetComponentsInChildren<FacebookAppRequestsItem>();
        Assert.Equal(new[] { "Help me escape!", "Try this room." }, requests.Select(r => r.Message.text));
        Press(requests[0].Button);
        // Pressing a request removes it from the grid, leaving the other one.
        Assert.Equal("Try this room.", panel.MessageGrid.GetComponentsInChildren<FacebookAppRequestsItem>().Single().Message.text);

        Click("PostToWall");
        Click("AppPostToWall");
        Click("PostAppRequest");
        GameManager.Service.Facbook.PostAppRequest(new[] { "100002" }, "Join me", new[] { 7 });
        Click("PostPhoto");
        Click("Logout");
        Click(" GetAccessToken");
        Assert.Contains("Token:", GUI.Shown);
        // Skip(3) leaves the calls from PostToWall onwards, and each is cut at its first | to its
        // name and first argument.
        string[] posts = FacebookNative.Calls.Skip(3).Select(c => c.Split('|')[0]).ToArray();
        Assert.Equal(new[] { "postToWall:http://www.facebook.com", "postToWall:messages", "postAppRequest:", "postAppRequest:100002", "postPhoto:test", "logout:" }, posts);
        // Calls[6] is the request made directly in code, carrying its recipient, message and data.
        Assert.Equal("postAppRequest:100002||Join me|[7]|True", FacebookNative.Calls[6]);
        // Only the start of the photo's encoded data is compared.
        Assert.StartsWith("postPhoto:test|iVBORw0KGgo", FacebookNative.Calls[7]);
    }

    [Fact]
    public void GooglePlayGamesSignInAchievementsAndLeaderboard()
    {
        Launch();
        GooglePlusNative.SignInSucceeds = false;
        Tap("GooglePlay");
        Host.Step();
        GooglePlusNative.SignInSucceeds = true;
        Tap("GooglePlay");
        Host.Step();
        Tap("GooglePlay");
        // Worked sequence: the failed sign-in records one signIn; the next tap signs in and then
        // shows achievements; the third tap, already signed in, only shows achievements.
        Assert.Equal(new[] { "signIn:", "signIn:", "showAchievements:", "showAchievements:" }, GooglePlusNative.Calls);

        Scene.Chapter("Chapter01", room => Scene.Item<TouchEventItem>(room, "Doll", 0, 0).UnlockAchivement = "ACHIEVEMENT_ID_02");
        Play();
        Tap("Doll");
        Host.Step();
        // Tapping the item stores 1 under its achievement key.
        Assert.Equal(1, PlayerPrefs.GetInt("ACHIEVEMENT_ID_02"));
        bool? unlocked = null;
        GameManager.Service.GooglePlus.UnlockAchievement("ACHIEVEMENT_ID_05", ok => unlocked = ok);
        Host.Step();
        Assert.True(unlocked);

        Click("GooglePlusDebeger");
        Assert.Contains("SignedIn", GUI.Shown);
        Click("SignOut");
        Click("LoadAchievements");
        Click("SignIn");
        Click("ACHIEVEMENT_ID_03");
        Click("ShowLeaderboard");
        Click("SubmitScore");
        // Sorted, the unlocked set holds 02, 03 and 05, one of each.
        Assert.Equal(new[] { "ACHIEVEMENT_ID_02", "ACHIEVEMENT_ID_03", "ACHIEVEMENT_ID_05" }, GooglePlusNative.Unlocked.OrderBy(a => a));
        Assert.Equal(new[] { "showLeaderboard:", "submitScore:|100" }, GooglePlusNative.Calls.Skip(GooglePlusNative.Calls.Count - 2));
    }

    [Fact]
    public void GameCenterCallsAreNoOpsOnAndroid()
    {
        Launch();
        // The platform is Android, so the startup and HUD screens draw a Google Play button and no
        // Game Center button.
        Assert.Contains("[GooglePlay]", Line("Startup"));
        Assert.DoesNotContain("[GameCenter]", Line("Startup"));
        Play();
        Assert.DoesNotContain("[GameCenter]", Line("HUD"));
        Tap("GameResult");
        Tap("Ranking");
        Assert.NotNull(Line("Result"));
        Click("GameCenterDebuger");
        foreach (string button in new[] { "Initialize", "Synchronize", "Leaderboard", "Achievements" })
        {
            Click(button);
        }
        // On Android, LocalPlayerId returns a message instead of an ID, and none of the Game
        // Center buttons logs an exception.
        Assert.Equal("Android is not support GameCenter", GameManager.Service.GameCenter.LocalPlayerId());
        Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception"));
    }

    [Fact]
    public void SharesFromTheSettings()
    {
        Launch();
        Play();
        Tap("Setting");
        string message = Localize.Format(Strings.SNSMessage, Localize.Format(Strings.Store));
        Tap("Twitter");
        Assert.Equal("https://twitter.com/intent/tweet?text=" + Uri.EscapeDataString(message), Application.OpenedURLs.Last());
        Tap("Line");
        // Before the apps are marked installed, Twitter falls back to the web intent URL, and the
        // only device call recorded is displayInterstitial.
        Assert.Equal(new[] { "displayInterstitial:" }, Device.Calls);
        Device.Calls.Clear();
        // Marking both apps installed switches Twitter and Line to native calls.
        Device.InstalledApps.UnionWith(new[] { "com.twitter.android", "jp.naver.line.android" });
        Tap("Twitter");
        Tap("Line");
        Tap("WhatsApp");
        Tap("Share");
        Tap("Facebook");
        // Five taps record four device calls, because the Facebook share goes to FacebookNative
        // instead.
        Assert.Equal(new[] { "postImageWithMessage:0", "openURL:line://msg/text/" + Uri.EscapeDataString(message), "sendMessageToWhatApp:" + Uri.EscapeDataString(message), "showActivityView:" + message },
            Device.Calls.Select(c => c.Split('|')[0]));
        Assert.EndsWith("|" + message, Device.Calls[0]);
        Assert.Equal("postToWall:https://play.google.com/store/apps/details?id=com.example.horror|" + Localize.Format(Strings.AppName) + "|" + message, string.Join("|", FacebookNative.Calls.Last().Split('|').Take(3)));
        Host.Step();
        // One more frame lets the share achievement be stored and sent to Google Play.
        Assert.Equal(1, PlayerPrefs.GetInt("ACHIEVEMENT_ID_14"));
        Assert.Contains("ACHIEVEMENT_ID_14", GooglePlusNative.Unlocked);
    }

    [Fact]
    public void DeviceCallsOfNative()
    {
        Launch();
        Tap("Edges");
        Tap("Review");
        Host.Step();
        // The interstitial comes from the launch, followed by one call for each of the two taps in
        // order.
        Assert.Equal(new[] { "displayInterstitial:", "showEDGESApps:", "goReview:" }, Device.Calls);
        Assert.Equal(1, PlayerPrefs.GetInt("ACHIEVEMENT_ID_13"));
        Assert.Equal(1, PlayerPrefs.GetInt("ACHIEVEMENT_ID_PLACEHOLDER"));
        // Each new PurchaseHistoryPostData fills Model and Manufacturer from the device.
        Assert.Equal("Phone Maker", new PurchaseHistoryPostData().Model + " " + new PurchaseHistoryPostData().Manufacturer);
        Click("GCMDebuger");
        Click(" RequestRegistrationId");
        Assert.Equal("gcm-registration-id", Find<GCMReceiver>().RegistrationId);

        // The object is put on the UI layer with a 100 by 60 collider, so a tap on it reaches the
        // LinkButton.
        GameObject site = Scene.Obj("Site", Singleton<GUIGroup>.Instance.Startup.Content.transform, 0, -150);
        site.layer = Scene.UILayer;
        site.AddComponent<BoxCollider>().size = new Vector3(100, 60, 10);
        LinkButton link = site.AddComponent<LinkButton>();
        link.Url = "http://stamp.example/";
        link.Method = "Open";
        link.Target = site;
        Tap("Site");
        // Opening the link also records a page view with its URL.
        Assert.Equal("trackPageView:http://stamp.example/", Device.Calls.Last());

        Play();
        DateTime now = DateTime.Now;
        // Pausing the app registers the reminder notification, whose first argument is the wait in
        // seconds.
        Host.Pause();
        string notice = Device.Calls.LastOrDefault(c => c.StartsWith("registNotification:"));
        // The reminder is for the next noon or 21:00; after 21:00, the next day's noon.
        double wait = (now.Date.AddHours(now.Hour < 12 ? 12 : now.Hour < 21 ? 21 : 36) - now).TotalSeconds;
        // The range allows 2 s before and 1 s after the wait computed from now, which was read
        // just before Pause.
        Assert.InRange(int.Parse(notice.Split(':', '|')[1]), wait - 2, wait + 1);
        Assert.EndsWith("|" + Localize.Format(Strings.LK_PUSH_TITLE) + "|" + Localize.Format(Strings.LK_PUSH_CONTENT), notice);
        Host.Resume();
        Tap("Setting");
        Tap("GoTitle");
        Tap("Yes");
        Scene.Wait(3f);
        Scene.Key(KeyCode.Escape);
        // Escape on the title screen asks the device to quit, and the tracker logs its end.
        Assert.Equal("applicationQuit:", Device.Calls.Last());
        Assert.True(Host.Quitted);
        Assert.Contains("Track.OnEnd", Host.Log);
    }
}
