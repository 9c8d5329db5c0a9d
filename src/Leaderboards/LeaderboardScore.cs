using UnityEngine;

namespace Leaderboards {

    /// <summary>
    /// One player's entry on a leaderboard.
    /// </summary>
    public class LeaderboardScore {

        public Sprite Avatar { get; private set; }
        public string UserID { get; private set; }
    }
}
