/*
 * Achievement and social messages. AchievementCompleted stores its achievement through a private
 * setter and exposes it. The others keep their values in private fields or properties.
 */
using UnityEngine;
using RENROREX.Achievements;

public class AchievementCompleted
{
    /// <summary>
    /// Backing field for CompletedAchievement, written only through the private setter that the
    /// constructor calls.
    /// </summary>
    private Achievement _completedAchievement;

    public AchievementCompleted(Achievement ach)
    {
        CompletedAchievement = ach;
    }

    public Achievement CompletedAchievement
    {
        get { return _completedAchievement; }
        private set { _completedAchievement = value; }
    }
}

public class AchievementRewardCollected
{
    private Achievement _achievement;

    public AchievementRewardCollected(Achievement ach)
    {
    }

    public Achievement achievement
    {
        get { return _achievement; }
        private set { _achievement = value; }
    }
}

public class GameCenterLoggedIn
{
	private string _localUserId;
	
	public GameCenterLoggedIn(string userId) { _localUserId = userId; }
}

public class AchievementsLoaded
{
	private UnityEngine.SocialPlatforms.IAchievement[] _achievements;
	
	public AchievementsLoaded(UnityEngine.SocialPlatforms.IAchievement[] achs) { }
}

public class AchievementDescriptionsLoaded
{
    private UnityEngine.SocialPlatforms.IAchievementDescription[] _achievements;

    public AchievementDescriptionsLoaded(UnityEngine.SocialPlatforms.IAchievementDescription[] achs) { }
}
