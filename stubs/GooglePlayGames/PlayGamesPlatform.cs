// Stand-in for the Google Play Games sign-in plugin and its service, which are not here: signing in
// always succeeds, scores and achievements are kept in memory, and its pages print what it keeps.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();
        readonly Dictionary<string, double> progress = new Dictionary<string, double>();
        bool signedIn;

        /// <summary>Makes the platform the one behind UnityEngine.Social.</summary>
        public static void Activate()
        {
            if (!(Social.Active is PlayGamesPlatform)) Social.Active = new PlayGamesPlatform();
        }

        public ILocalUser localUser => this;
        public bool authenticated => signedIn;
        public Texture2D image => null;

        public void Authenticate(Action<bool> callback)
        {
            signedIn = true;
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!bestScores.TryGetValue(board, out long best) || score > best) bestScores[board] = score;
            callback(true);
        }

        public void ReportProgress(string achievementID, double value, Action<bool> callback)
        {
            progress[achievementID] = value;
            callback(true);
        }

        public void ShowLeaderboardUI() =>
            Engine.Log("leaderboard page: " + string.Join(", ", bestScores.Select(s => s.Key + " " + s.Value)));

        public void ShowAchievementsUI() =>
            Engine.Log("achievements page: " + string.Join(", ", progress.Select(p => p.Key + " " + p.Value + "%")));
    }
}
