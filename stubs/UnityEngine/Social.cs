// Stand-in for the game engine's Social API (UnityEngine.Social and UnityEngine.SocialPlatforms): a local player that signs in; Google Play Games' platform records the reports.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        static ISocialPlatform s_Active;
        public static ISocialPlatform Active { get { return s_Active ?? (s_Active = new Local()); } set { s_Active = value; } }
        public static ILocalUser localUser { get { return Active.localUser; } }
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
        public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
        public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
        internal static void Reset() { s_Active = null; }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
        Texture2D image { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }

    /// <summary>The player on this device; signing in always succeeds.</summary>
    public class LocalUser : ILocalUser
    {
        public string userName { get; set; } = "Player";
        public string id { get; set; } = "local-player";
        public Texture2D image { get; set; }
        public bool authenticated { get; set; }
        public void Authenticate(Action<bool> callback) { authenticated = true; callback?.Invoke(true); }
    }

    /// <summary>The default platform: a report goes through once the player is signed in and is recorded, as the screens shown are.</summary>
    public class Local : ISocialPlatform
    {
        readonly LocalUser m_User = new LocalUser();
        public readonly System.Collections.Generic.List<string> Calls = new System.Collections.Generic.List<string>();
        public ILocalUser localUser { get { return m_User; } }
        public void ReportProgress(string achievementID, double progress, Action<bool> callback) { Record("progress " + achievementID + " " + progress, callback); }
        public void ReportScore(long score, string board, Action<bool> callback) { Record("score " + board + " " + score, callback); }
        public void ShowAchievementsUI() { Record("show achievements", null); }
        public void ShowLeaderboardUI() { Record("show leaderboard", null); }
        void Record(string call, Action<bool> callback) { if (m_User.authenticated) Calls.Add(call); callback?.Invoke(m_User.authenticated); }
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    /// <summary>Only the namespace is used; this marks it.</summary>
    internal static class GameCenterNamespace { }
}

namespace UnityEngine.Networking
{
    /// <summary>Only the namespace is used; this marks it.</summary>
    internal static class NetworkingNamespace { }
}
