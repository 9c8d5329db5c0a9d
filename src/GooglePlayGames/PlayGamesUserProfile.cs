/*
 * Implements Unity's IUserProfile through an alias. Its constructor is internal, so only its own
 * assembly can create one.
 */
using GooglePlayGames.Api;
using GooglePlayGames.OurUtils;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    using UserProfile = UnityEngine.SocialPlatforms.IUserProfile;

    public class PlayGamesUserProfile : UserProfile
    {
        internal PlayGamesUserProfile() {}
    }
}
