// Stand-in for the Milenor SDK's missing managed part: AppRequest, the request that
// MilenorSocialManager.SendAppRequest sends to users of a social service.
public class AppRequest
{
    public enum UserInteractionMode
    {
    }

    public UserInteractionMode userInteractionMode;

    /// <summary>
    /// The recipients' ids; null lets the user (or the service) choose them.
    /// </summary>
    public string[] userIds;

    public string title;

    public string message;
}
