using UnityEngine;

namespace Leaderboards {

    /// <summary>
    /// One player's entry on a leaderboard.
    /// </summary>
    public class LeaderboardScore {

        public Sprite Avatar { get; private set; }
        public string UserID { get; private set; }

        /// <summary>
        /// Where MilenorUser.GetAvatar fetches the avatar image from.
        /// </summary>
        public string AvatarUrl { get; private set; }

        /// <summary>
        /// Avatar is the sprite that shows the image at avatarUrl.
        /// </summary>
        public LeaderboardScore(string userId, string avatarUrl)
        {
            UserID = userId;
            AvatarUrl = avatarUrl;
            Avatar = new Sprite { name = avatarUrl };
        }
    }
}
