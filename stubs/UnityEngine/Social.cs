// Stand-in for the game engine's Social API (UnityEngine.Social and UnityEngine.SocialPlatforms): a local player that signs in; achievements and scores are recorded.
using System;
using System.Collections.Generic;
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
        internal static void Reset() { s_Active = null; Local.Achievements.Clear(); Local.Scores.Clear(); Local.Shown.Clear(); }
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

    /// <summary>The default platform: keeps what was reported, in order, where the host can print it.</summary>
    public class Local : ISocialPlatform
    {
        public static readonly Dictionary<string, double> Achievements = new Dictionary<string, double>();
        public static readonly List<KeyValuePair<string, long>> Scores = new List<KeyValuePair<string, long>>();
        /// <summary>"achievements" / "leaderboard" each time that screen was asked for.</summary>
        public static readonly List<string> Shown = new List<string>();
        readonly LocalUser m_User = new LocalUser();
        public ILocalUser localUser { get { return m_User; } }
        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            bool ok = m_User.authenticated;
            if (ok) Achievements[achievementID] = Math.Max(progress, Achievements.TryGetValue(achievementID, out var p) ? p : 0);
            callback?.Invoke(ok);
        }
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            bool ok = m_User.authenticated;
            if (ok) Scores.Add(new KeyValuePair<string, long>(board, score));
            callback?.Invoke(ok);
        }
        public void ShowAchievementsUI() { Shown.Add("achievements"); }
        public void ShowLeaderboardUI() { Shown.Add("leaderboard"); }
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    /// <summary>Game Center's platform, which here is the local one.</summary>
    public class GameCenterPlatform : Local
    {
        public static void ShowDefaultAchievementCompletionBanner(bool value) { }
    }
}

namespace UnityEngine.Networking
{
    /// <summary>Only the namespace is used; this marks it.</summary>
    internal static class NetworkingNamespace { }
}
