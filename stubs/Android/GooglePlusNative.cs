// Stand-in for the Java class jp.tortatra.services.social.google.GooglePlusNative (Google Play Games bridge): answers GooglePlusReceiver from a signed-in flag and unlocked achievements.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace jp.tortatra.services.social.google
{
    [JavaClass("jp.tortatra.services.social.google.GooglePlusNative")]
    public static class GooglePlusNative
    {
        public const string Receiver = "GooglePlusReceiver";
        public static List<string> Calls = new List<string>();
        public static bool SignedIn, SignInSucceeds;
        public static List<string> Achievements;
        public static HashSet<string> Unlocked = new HashSet<string>();

        static GooglePlusNative()
        {
            Reset();
        }

        public static void Reset()
        {
            Calls.Clear();
            Unlocked.Clear();
            SignedIn = false;
            SignInSucceeds = true;
            Achievements = Enumerable.Range(1, 21).Select(i => "ACHIEVEMENT_ID_" + i.ToString("00")).ToList();
        }

        static void Record(string name, params object[] args)
        {
            Calls.Add(name + ":" + string.Join("|", args));
        }

        public static bool isSignedIn() { return SignedIn; }

        // After a sign-in the device loads the player's achievements and pushes them unasked.
        public static void signIn()
        {
            Record("signIn");
            SignedIn = SignInSucceeds;
            Host.UnitySendMessage(Receiver, SignedIn ? "OnSignInSucceeded" : "OnSignInFailed", string.Empty);
            if (SignedIn)
            {
                // State: 0 unlocked, 1 revealed.
                var list = Achievements.Union(Unlocked).Select(id => new { ID = id, Type = 0, Name = id, State = Unlocked.Contains(id) ? 0 : 1, Description = string.Empty });
                Host.UnitySendMessage(Receiver, "OnAchievementsLoaded", JsonSerializer.Serialize(list));
            }
        }

        public static void signOut()
        {
            Record("signOut");
            SignedIn = false;
        }

        public static void unlockAchievement(string id)
        {
            Record("unlockAchievement", id);
            if (SignedIn)
            {
                Unlocked.Add(id);
            }
            Host.UnitySendMessage(Receiver, SignedIn ? "OnUnlockAchievementCompleted" : "OnUnlockAchievementFailed", id);
        }

        public static void showAchievements() { Record("showAchievements"); }

        public static void showLeaderboard() { Record("showLeaderboard"); }

        public static void showLeaderboard(string leaderboardId) { Record("showLeaderboard", leaderboardId); }

        public static void submitScore(long score) { submitScore(null, score); }

        public static void submitScore(string leaderboardId, long score)
        {
            Record("submitScore", leaderboardId, score);
            Host.UnitySendMessage(Receiver, SignedIn ? "OnScoreSumittedCompleted" : "OnScoreSumittedFailed", string.Empty);
        }
    }
}
