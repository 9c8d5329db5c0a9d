// Stand-in for the Unity engine (UnityEngine, UnityEngine.SocialPlatforms): Social.Active stands
// in for Game Center. The local player is the signed-in OS user (Environment.UserName);
// ReportProgress records the progress per achievement id and answers true.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        /// <summary>The Game Center stand-in (a GameCenterStandIn) unless another platform is set, as Unity allows.</summary>
        public static ISocialPlatform Active { get; set; } = GameCenterStandIn.Instance;
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface IAchievement
    {
    }

    public interface IAchievementDescription
    {
    }

    /// <summary>Member-less: src's PlayGamesScore implements only part of Unity's IScore.</summary>
    public interface IScore
    {
    }

    /// <summary>Member-less: src's PlayGamesUserProfile declares none of Unity's members.</summary>
    public interface IUserProfile
    {
    }

    public interface ILocalUser : IUserProfile
    {
        string id { get; }
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
    }

    /// <summary>
    /// Stand-in only (not Unity API): the Game Center behind Social.Active. Cleared by Host.Reset.
    /// </summary>
    public sealed class GameCenterStandIn : ISocialPlatform
    {
        internal static readonly GameCenterStandIn Instance = new GameCenterStandIn();

        private readonly LocalUser _localUser = new LocalUser();
        private readonly Dictionary<string, double> _progress = new Dictionary<string, double>();

        private GameCenterStandIn()
        {
            ReportedProgress = new ReadOnlyDictionary<string, double>(_progress);
        }

        public ILocalUser localUser
        {
            get { return _localUser; }
        }

        /// <summary>The last progress reported for each achievement id.</summary>
        public IReadOnlyDictionary<string, double> ReportedProgress { get; }

        /// <summary>Records the progress for the achievement and calls back true.</summary>
        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            _progress[achievementID ?? ""] = progress;
            callback?.Invoke(true);
        }

        internal void Clear()
        {
            _progress.Clear();
            _localUser.authenticated = false;
        }

        private sealed class LocalUser : ILocalUser
        {
            /// <summary>The player signed in on this machine.</summary>
            public string id
            {
                get { return Environment.UserName; }
            }

            public bool authenticated { get; set; }

            /// <summary>Signs the local player in and calls back true.</summary>
            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                callback?.Invoke(true);
            }
        }
    }
}
