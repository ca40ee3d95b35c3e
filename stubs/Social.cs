// Stand-in for Unity's Social API (Game Center sign-in, achievements, leaderboards): signs in at once
// and keeps what is reported in memory.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        static readonly LocalUser s_LocalUser = new LocalUser();
        static readonly Dictionary<string, double> s_Progress = new Dictionary<string, double>();
        static readonly Dictionary<string, long> s_Scores = new Dictionary<string, long>();

        public static ILocalUser localUser
        {
            get { return s_LocalUser; }
        }

        public static void LoadAchievements(Action<IAchievement[]> callback)
        {
            List<IAchievement> list = new List<IAchievement>();
            foreach (KeyValuePair<string, double> p in s_Progress) list.Add(new Achievement(p.Key, p.Value));
            callback(list.ToArray());
        }

        public static void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback)
        {
            callback(new IAchievementDescription[0]);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            s_Progress[achievementID] = progress;
            if (callback != null) callback(true);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            s_Scores[board] = score;
            if (callback != null) callback(true);
        }

        public static void ShowAchievementsUI()
        {
            // Only logs the reported progress to the console, where Unity opens the platform's
            // achievements screen.
            Debug.Log("Social: achievements (" + s_Progress.Count + ")");
            foreach (KeyValuePair<string, double> p in s_Progress) Debug.Log("  " + p.Key + " = " + p.Value + "%");
        }

        public static void ShowLeaderboardUI()
        {
            // Only logs the last score reported for each board, where Unity opens the platform's
            // leaderboard screen.
            Debug.Log("Social: leaderboards (" + s_Scores.Count + ")");
            foreach (KeyValuePair<string, long> s in s_Scores) Debug.Log("  " + s.Key + " = " + s.Value);
        }

        class LocalUser : ILocalUser
        {
            bool mAuthenticated;

            public bool authenticated { get { return mAuthenticated; } }

            public IUserProfile[] friends { get { return new IUserProfile[0]; } }

            public void Authenticate(Action<bool> callback)
            {
                mAuthenticated = true;
                if (callback != null) callback(true);
            }

            public void LoadFriends(Action<bool> callback)
            {
                if (callback != null) callback(true);
            }
        }

        class Achievement : IAchievement
        {
            readonly string mId;
            readonly double mPercent;

            public Achievement(string id, double percent) { mId = id; mPercent = percent; }

            public override string ToString() { return mId + " - " + mPercent + "%"; }
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
    }

    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }
        IUserProfile[] friends { get; }
        void Authenticate(Action<bool> callback);
        void LoadFriends(Action<bool> callback);
    }

    /// <summary>
    /// Empty in this stub; Unity's IAchievement gives the id, percent completed and other fields.
    /// </summary>
    public interface IAchievement
    {
    }

    public interface IAchievementDescription
    {
    }
}
