/*
 * Implements Unity's IScore with private leaderboard id and value fields. ReportScore and both
 * setters are empty, so nothing is stored or reported.
 */
using System;
using GooglePlayGames.Api;
using GooglePlayGames.OurUtils;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    using SocialPlatform = UnityEngine.SocialPlatforms.ISocialPlatform;

    public class PlayGamesScore : IScore
    {
        private string mLbId;
        private long mValue;

        public PlayGamesScore() {}

        public void ReportScore(Action<bool> callback) {}

        public string leaderboardID {
            set {}
        }

        public long value {
            set {}
        }
    }
}
