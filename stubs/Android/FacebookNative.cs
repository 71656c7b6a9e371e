// Stand-in for the Java class jp.tortatra.services.social.facebook.FacebookNative (Facebook SDK bridge): answers FacebookReceiver from in-memory users, scores and app requests.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace jp.tortatra.services.social.facebook
{
    [JavaClass("jp.tortatra.services.social.facebook.FacebookNative")]
    public static class FacebookNative
    {
        public class User
        {
            public long uid;
            public string first_name, last_name;
            public bool is_app_user;
            public uint score;
        }

        public const string Receiver = "FacebookReceiver";
        public static List<string> Calls = new List<string>();
        public static bool SignedIn, Offline;
        public static string AccessToken;
        public static User Me;
        public static List<User> Friends;
        public static Dictionary<string, string> AppRequests;

        static FacebookNative()
        {
            Reset();
        }

        public static void Reset()
        {
            Calls.Clear();
            SignedIn = Offline = false;
            AccessToken = "facebook-access-token";
            Me = new User { uid = 100001, first_name = "Taro", last_name = "Yamada", is_app_user = true, score = 30 };
            Friends = new List<User>
            {
                new User { uid = 100002, first_name = "Hanako", last_name = "Sato", is_app_user = true, score = 80 },
                new User { uid = 100003, first_name = "Jiro", last_name = "Suzuki", is_app_user = true, score = 55 },
                new User { uid = 100004, first_name = "Ken", last_name = "Ito", is_app_user = false }
            };
            AppRequests = new Dictionary<string, string> { { "5001", "Help me escape!" }, { "5002", "Try this room." } };
        }

        static void Record(string name, params object[] args)
        {
            Calls.Add(name + ":" + string.Join("|", args));
        }

        static void Answer(string method, object reply)
        {
            if (!Offline)
            {
                Host.UnitySendMessage(Receiver, SignedIn ? method + "Completed" : method + "Error", SignedIn ? JsonSerializer.Serialize(reply) : "Not logged in.");
            }
        }

        static object Users(IEnumerable<User> users)
        {
            return users.Select(u => new { u.uid, u.first_name, u.last_name, u.is_app_user }).ToArray();
        }

        static IEnumerable<User> Pick(string uids, bool withMe)
        {
            IEnumerable<User> all = Friends.Where(u => uids == null || uids.Split(',').Contains(u.uid.ToString()));
            return withMe ? new[] { Me }.Concat(all) : all;
        }

        static object Scores(IEnumerable<User> users)
        {
            return new object[]
            {
                new { name = "scores", fql_result_set = users.Where(u => u.score > 0).Select(u => new { user_id = u.uid, value = u.score }).ToArray() },
                new { name = "users", fql_result_set = Users(users) }
            };
        }

        public static void login(string permissions)
        {
            login(permissions, false);
        }

        public static void login(string permissions, bool requestMe)
        {
            Record("login", permissions, requestMe);
            SignedIn = true;
            Answer(requestMe ? "OnGetMe" : "OnLogin", requestMe ? Users(new[] { Me }) : string.Empty);
        }

        public static void logout()
        {
            Record("logout");
            SignedIn = false;
        }

        public static string getAccessToken() { return SignedIn ? AccessToken : string.Empty; }

        public static bool isVaildSession() { return SignedIn; }

        public static void getMe() { Answer("OnGetMe", Users(new[] { Me })); }

        public static void getFriends(bool requestMe) { getFriends(false, requestMe); }

        public static void getFriends(bool appUser, bool requestMe) { Answer("OnGetFriends", Users(Pick(null, requestMe).Where(u => !appUser || u.is_app_user))); }

        public static void getUsers(string uids) { Answer("OnGetUsers", Users(Pick(uids, uids.Split(',').Contains(Me.uid.ToString())))); }

        public static void getFriendScores(bool requestMyScore) { Answer("OnGetScores", Scores(Pick(null, requestMyScore).Where(u => u.is_app_user))); }

        public static void getMyScore() { Answer("OnGetScores", Scores(new[] { Me })); }

        public static void getUserScores(string uids, bool requestMyScore) { Answer("OnGetScores", Scores(Pick(uids, requestMyScore))); }

        public static void postScore(long score)
        {
            Record("postScore", score);
            if (SignedIn)
            {
                Me.score = (uint)score;
            }
            Answer("OnPostScore", string.Empty);
        }

        public static void getAppRequests(string id, string senderUid)
        {
            Answer("OnGetAppRequests", AppRequests.Where(r => id == null || r.Key == id).Select(r => new { request_id = r.Key, message = r.Value }).ToArray());
        }

        public static void deleteAppRequest(string id)
        {
            Record("deleteAppRequest", id);
            if (SignedIn)
            {
                AppRequests.Remove(id);
            }
            Answer("OnDeleteAppRequest", string.Empty);
        }

        public static void postToWall(string link, string title, string description, string picture) { Record("postToWall", link, title, description, picture); }

        public static void postToWall(string message, string link, string title, string caption, string description, string picture) { Record("postToWall", message, link, title, caption, description, picture); }

        public static void postAppRequest(string data) { Record("postAppRequest", data); }

        public static void postAppRequest(string uids, string title, string message, string data, bool frictionless) { Record("postAppRequest", uids, title, message, data, frictionless); }

        public static void postPhoto(string message, string pngBase64) { Record("postPhoto", message, pngBase64); }
    }
}
