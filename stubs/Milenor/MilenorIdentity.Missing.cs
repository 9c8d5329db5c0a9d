// Stand-in for the Milenor SDK's missing managed part: the members of the partial class
// MilenorIdentity that src/MilenorIdentity.cs uses or its callers (ScreenShop) call but that
// are not in src: the signed-in user's status and profile, the Add*Handler subscriptions, the
// credentials of the signed-in user and the configuration parameters.
using System.Text;

public partial class MilenorIdentity
{
    /// <summary>
    /// The signed-in user's profile as OnLoggedIn records it.
    /// </summary>
    public class UserProfileInfo
    {
        public string _name;
        public string _provider;
    }

    private const int g_credentialsBufLength = 256;

    private static UserType _status = UserType.UserNotAvailable;

    private static UserProfileInfo _userProfile = new UserProfileInfo();

    /// <summary>
    /// Fired when the user has logged out (see OnLoggedOut).
    /// </summary>
    public static event SuccessHandler LoggedOut;

    public static void AddHandlerLoginSuccess(SuccessHandler handler)
    {
        LoggedIn += handler;
    }

    public static void AddHandlerLoginError(ErrorHandler handler)
    {
        LoginError += handler;
    }

    public static void AddHandlerLogoutSuccess(SuccessHandler handler)
    {
        LoggedOut += handler;
    }

    /// <summary>
    /// The native side has no logout callback; Logout() calls this once the native
    /// logout returned. Forgets the signed-in user and fires LoggedOut.
    /// </summary>
    private static void OnLoggedOut()
    {
        _status = UserType.UserNotAvailable;
        _userProfile = new UserProfileInfo();

        SuccessHandler handler = LoggedOut;
        if (handler != null)
            handler();
    }

    /// <summary>
    /// The SDK's configuration parameter named key: the identity parameter of that name, or what
    /// MilenorUtils.OverwriteServiceConfiguration set for it; null when neither is set.
    /// </summary>
    public static string GetConfigurationParameter(string key)
    {
        #if UNITY_IPHONE && !UNITY_EDITOR
        return _milenor_identity_get_configuration_parameter(key);
        #else
        return null;
        #endif
    }

    /// <summary>
    /// Fills credentials.userName with the signed-in user's name and answers NoError; when no
    /// user is signed in, sets it to "" and answers InvalidAccountError.
    /// </summary>
    public static ErrorCode GetCredentials(ref Credentials credentials)
    {
        #if UNITY_IPHONE && !UNITY_EDITOR
        _status = _milenor_identity_get_status();
        if (_status == UserType.UserNotAvailable)
        {
            credentials.userName = "";
            return ErrorCode.InvalidAccountError;
        }

        var userName = new StringBuilder(g_credentialsBufLength);
        _milenor_identity_get_user_profile(userName, g_credentialsBufLength);
        credentials.userName = userName.ToString();
        return ErrorCode.NoError;
        #else
        credentials.userName = "";
        return ErrorCode.InvalidAccountError;
        #endif
    }

    /// <summary>
    /// The signed-in user's account id; "" when no user is signed in.
    /// </summary>
    public static string GetCredentialsUserId()
    {
        #if UNITY_IPHONE && !UNITY_EDITOR
        if (_milenor_identity_get_status() == UserType.UserNotAvailable)
        {
            return "";
        }

        var accountId = new StringBuilder(g_credentialsBufLength);
        _milenor_identity_getSharedAccountId(accountId, g_credentialsBufLength);
        return accountId.ToString();
        #else
        return "";
        #endif
    }
}
