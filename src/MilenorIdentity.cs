using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Runtime.InteropServices;
using Milenor;

public partial class MilenorIdentity
{
    public struct Credentials
    {
        public string userName;
        public string password;

        public Credentials (string username, string password)
        {
            this.userName = username;
            this.password = password;
        }   
    }

    private static Credentials _userCredentials;

    /// <summary>
    /// The error codes
    /// </summary>
    public enum ErrorCode
    {
        /// <summary>
        /// A token was successfully retrieved from the Platform
        /// </summary>
        NoError = 0,
        /// <summary>
        /// Returned if the user cancelled login
        /// </summary>
        UserCanceledLoginError = 1,
        /// <summary>
        /// Returned when login faild, because he account was invalid
        /// </summary>
        InvalidAccountError = 2,
        /// <summary>
        /// Returned if login failed, because the account has not been confirmed yet
        /// </summary>
        AccountNotConfirmedError = 3,
        /// <summary>
        /// Returned if login failed, because the client secret is invalid
        /// </summary>
        InvalidClientError = 4,
        /// <summary>
        /// Returned if login failed with an unknown error
        /// </summary>
        UnknownError = 5
    }

    /// <summary>
    /// The constants for selected user type
    /// </summary>
    public enum UserType
    {
        UserGuest = 0,
        UserRegistered = 1,
        UserNotAvailable = 2
    }

    /// <summary>
    /// The constants for selected login method
    /// </summary>
    public enum LoginMethod
    {
        AutomaticLoginMethod = 0,
        GuestLoginMethod = 1,
        KakaoTalkLoginMethod = 2,
        FacebookLoginMethod = 3,
        PlatformIdLoginMethod = 4
    }

    /// <summary>
    /// The constants for selected login view
    /// </summary>
    public enum LoginView
    {
        RegisterView = 0,
        SignInView = 1
    }

    //- Initialization

    [DllImport ("__Internal", EntryPoint = "_milenor_identity_login_by_method")]
    private static extern void _milenor_identity_login_by_method(LoginMethod loginMethod);

    [DllImport ("__Internal", EntryPoint = "_milenor_identity_login_with_ui")]
    private static extern void _milenor_identity_login_with_ui(LoginView view);

    [DllImport ("__Internal", EntryPoint = "_milenor_identity_logout")]
    private static extern void _milenor_identity_logout();

    [DllImport ("__Internal", EntryPoint = "_milenor_identity_get_user_profile")]
    private static extern void _milenor_identity_get_user_profile(System.Text.StringBuilder buf, int bufLength);

    [DllImport ("__Internal", EntryPoint = "_milenor_identity_fetch_accesstoken")]
    private static extern void _milenor_identity_fetch_accesstoken();

    [DllImport ("__Internal", EntryPoint = "_milenor_identity_isServiceAvailable")]
    private static extern bool _milenor_identity_isServiceAvailable (string serviceName);

    //- Request time
   	[DllImport ("__Internal", EntryPoint = "_milenor_identity_time")]
    private static extern void _milenor_identity_time();

  	[DllImport ("__Internal", EntryPoint = "_milenor_identity_get_status")]
    private static extern UserType _milenor_identity_get_status();

    [DllImport ("__Internal", EntryPoint = "_milenor_identity_get_nickname")]
    private static extern void _milenor_identity_get_nickname(System.Text.StringBuilder buf, int bufLength);

    [DllImport ("__Internal", EntryPoint = "_milenor_identity_getAvatar")]
    private static extern void _milenor_identity_getAvatar(int dimension, System.Text.StringBuilder buf, int bufLength);

    [DllImport ("__Internal", EntryPoint = "_milenor_identity_getSharedAccountId")]
    private static extern void _milenor_identity_getSharedAccountId (System.Text.StringBuilder buf, int bufLength);

    [DllImport("__Internal", EntryPoint="_milenor_identity_get_user_profiles")]
    private static extern void _milenor_identity_get_user_profiles(string accountIDs);

    [DllImport("__Internal", EntryPoint="_milenor_identity_validate_nickname")]
    private static extern void _milenor_identity_validate_nickname(string nickname, 
                                                                   bool checkUnique, 
                                                                   IntPtr onSuccess, 
                                                                   IntPtr onError);

    [DllImport("__Internal", EntryPoint="_milenor_identity_get_configuration_parameter")]
    private static extern string _milenor_identity_get_configuration_parameter(string key);

    [DllImport ("__Internal", EntryPoint = "_milenor_identity_logged_in_social_network")]
    private static extern void _milenor_identity_logged_in_social_network(System.Text.StringBuilder buf, int bufLength);


    //- Events
    [DllImport ("__Internal", EntryPoint = "_milenor_identity_setCallbacks")]
    private static extern void _milenor_identity_setCallbacks(
        SuccessHandler loggedInCallback,
        UnmanagedErrorHandler loginErrorCallback,

        GetServerTimeSuccessHandler timeSuccessCallback,
        UnmanagedErrorHandler timeErrorCallback,

        AccessTokenSuccessHandler accessTokenSuccessCallback,
        UnmanagedErrorHandler accessTokenErrorCallback,

        UnmanagedGetUserProfilesSuccessHandler getUserProfilesSuccessCallback,
        UnmanagedErrorHandler getUserProfilesErrorCallback,

        UnmanagedValidateNicknameSuccessHandler validateNicknameSuccessCallback,
        UnmanagedValidateNicknameErrorHandler validateNicknameErrorCallback);

    private static readonly int g_bufLength = 256;

    //- Internal event handlers

    public static event SuccessHandler LoggedIn;

    public static event ErrorHandler LoginError;

    public static event GetServerTimeSuccessHandler GetServerTimeSuccess;

    public static event GetServerTimeErrorHandler GetServerTimeError;

    public static event AccessTokenSuccessHandler AccessTokenGetSuccess;

    public static event AccessTokenErrorHandler AccessTokenGetGetError;

    public static event GetUserProfilesSuccessHandler GetProfilesSuccess;

    public static event ErrorHandler GetProfilesError;

    public delegate void SuccessHandler ();

    public delegate void ErrorHandler (ErrorCode errorCode, string message);

    public delegate void GetServerTimeSuccessHandler (int time);

    public delegate void GetServerTimeErrorHandler (ErrorCode errorCode, string errorMsg);

    public delegate void AccessTokenSuccessHandler (string accessToken);

    public delegate void AccessTokenErrorHandler (ErrorCode errorCode, string errorMsg);

    public delegate void GetUserProfilesSuccessHandler(List<MilenorUser> users);

    public delegate void ValidateNicknameSuccessHandler(bool isValid, string validationMessage);
    public delegate void ValidateNicknameErrorHandler(string message);
    
    public static void Initialize ()
    {
        #if UNITY_IPHONE && !UNITY_EDITOR
        _milenor_identity_setCallbacks(OnLoggedIn, OnLoginError, OnGetServerTimeSuccess, OnGetServerTimeError, OnAccessTokenSuccess, OnAccessTokenError, OnGetUserProfilesSuccess, OnGetUserProfilesError, onValidateNicknameSuccess, onValidateNicknameError);
        #endif
    }

    public static void Login (LoginMethod loginMethod)
    {
        #if UNITY_IPHONE && !UNITY_EDITOR
        _milenor_identity_login_by_method(loginMethod);
        #endif
    }

    public static void Login (LoginView view)
    {
        #if UNITY_IPHONE && !UNITY_EDITOR
        _milenor_identity_login_with_ui(view);
        #endif
    }

    public static void FetchAccessToken ()
    {
        #if UNITY_IPHONE && !UNITY_EDITOR
        _milenor_identity_fetch_accesstoken();
        #endif
    }

    public static void GetServerTime ()
    {
        #if UNITY_IPHONE && !UNITY_EDITOR
        _milenor_identity_time();
        #endif
    }

    public static void GetUserProfiles(string[] accountIds)
    {
        #if UNITY_IPHONE && !UNITY_EDITOR
        string accountIdString = String.Join(",", accountIds);
        _milenor_identity_get_user_profiles(accountIdString);
        #endif
    }

    public static void ValidateNickname(string nickname, bool checkUnique, ValidateNicknameSuccessHandler onSuccess, ValidateNicknameErrorHandler onError) 
    {
        #if UNITY_IPHONE && !UNITY_EDITOR
        _milenor_identity_validate_nickname(nickname, checkUnique, GCHandle.ToIntPtr(GCHandle.Alloc(onSuccess)), GCHandle.ToIntPtr(GCHandle.Alloc(onError)));
        #endif
    }

    public static void Logout()
    {
        #if UNITY_IPHONE && !UNITY_EDITOR
        _milenor_identity_logout();
        OnLoggedOut();
        #endif
    }

    private static void _FreeGCHandleForPtr (IntPtr ptrToBeFreed)
    {
        GCHandle gcHandle = (GCHandle)ptrToBeFreed;
        gcHandle.Free ();
    }

    // Event handlers

    [MonoPInvokeCallback (typeof(SuccessHandler))]
    public static void OnLoggedIn ()
    {
        MilenorClient.OnMilenorLogMessage("Unity: MilenorIdentity.OnLoggedIn called and the visible one.");
        #if UNITY_IPHONE && !UNITY_EDITOR
        _status = _milenor_identity_get_status();
        MilenorClient.OnMilenorLogMessage(_status.ToString());
        var Username = new System.Text.StringBuilder(g_bufLength);
        _milenor_identity_get_user_profile(Username, g_bufLength);
        _userProfile._name = Username.ToString();
        const int socialNetworkBufLength = 30;
        var socialNetworkStrBuf = new System.Text.StringBuilder(socialNetworkBufLength);
        _milenor_identity_logged_in_social_network(socialNetworkStrBuf, socialNetworkBufLength);
        _userProfile._provider = socialNetworkStrBuf.ToString();
        #endif

        SuccessHandler handler = LoggedIn;
        if (handler != null)
            handler();
    }

    [MonoPInvokeCallback (typeof(UnmanagedErrorHandler))]
    public static void OnLoginError (int errorCode, string message)
    {
        ErrorHandler handler = LoginError;
        if (handler != null)
            handler((MilenorIdentity.ErrorCode)errorCode, message);
    }


    [MonoPInvokeCallback (typeof(GetServerTimeSuccessHandler))]
    public static void OnGetServerTimeSuccess (int time)
    {
        GetServerTimeSuccessHandler handler = GetServerTimeSuccess;
        if (handler != null)
            handler(time);
    }


    [MonoPInvokeCallback (typeof(UnmanagedErrorHandler))]
    public static void OnGetServerTimeError (int errorCode, string errorMsg)
    {
        GetServerTimeErrorHandler handler = GetServerTimeError;
        if (handler != null)
            handler((MilenorIdentity.ErrorCode)errorCode, errorMsg);
    }

    [MonoPInvokeCallback (typeof(AccessTokenSuccessHandler))]
    public static void OnAccessTokenSuccess (string accessToken)
    {
        AccessTokenSuccessHandler handler = AccessTokenGetSuccess;
        if (handler != null)
            handler (accessToken);
    }


    [MonoPInvokeCallback (typeof(UnmanagedErrorHandler))]
    public static void OnAccessTokenError (int errorCode, string errorMsg)
    {
        AccessTokenErrorHandler handler = AccessTokenGetGetError;
        if (handler != null)
            handler((MilenorIdentity.ErrorCode)errorCode, errorMsg);
    }

    [MonoPInvokeCallback (typeof(UnmanagedGetUserProfilesSuccessHandler))]
    public static void OnGetUserProfilesSuccess (string userProfilesJson)
    {
        var users = MiniJSON.Json.Deserialize(userProfilesJson) as List<object>;

        List<MilenorUser> userProfiles = new List<MilenorUser>();
        
        if (users == null) {
            userProfiles = null;
        }
        else 
        {
            foreach(var user in users) 
            {
                MilenorUser userProfile = new MilenorUser((Dictionary<string, object>)user);
                userProfiles.Add(userProfile);
            }
        }

        GetUserProfilesSuccessHandler handler = GetProfilesSuccess;
        if (handler != null)
            handler (userProfiles);
    }

    [MonoPInvokeCallback (typeof(UnmanagedErrorHandler))]
    public static void OnGetUserProfilesError(int errorCode, string errorMsg)
    {
        MilenorIdentity.ErrorHandler handler = GetProfilesError;
        if (handler != null)
            handler((MilenorIdentity.ErrorCode)errorCode, errorMsg);
    }

    [MonoPInvokeCallback(typeof(UnmanagedValidateNicknameSuccessHandler))]
    public static void onValidateNicknameSuccess(bool isValid, string validationMessage, IntPtr onSuccessPtr, IntPtr onErrorPtr)
    {
        if(onSuccessPtr != IntPtr.Zero)
        {
            var handler = (ValidateNicknameSuccessHandler)GCHandle.FromIntPtr(onSuccessPtr).Target;
            handler(isValid, validationMessage);
            _FreeGCHandleForPtr(onSuccessPtr);
        }
        
        if (onErrorPtr != IntPtr.Zero)
        {
            _FreeGCHandleForPtr(onErrorPtr);
        }
    }

    [MonoPInvokeCallback(typeof(UnmanagedValidateNicknameErrorHandler))]
    public static void onValidateNicknameError(string errorMsg, IntPtr onSuccessPtr, IntPtr onErrorPtr)
    {
        if (onErrorPtr != IntPtr.Zero)
        {
            var handler = (ValidateNicknameErrorHandler)GCHandle.FromIntPtr(onErrorPtr).Target;
            handler(errorMsg);
            _FreeGCHandleForPtr(onErrorPtr);
        }

        if(onSuccessPtr != IntPtr.Zero)
        {
            _FreeGCHandleForPtr(onSuccessPtr);
        }
    }

    private delegate void UnmanagedErrorHandler(int errorCode, string message);
    private delegate void UnmanagedValidateNicknameErrorHandler(string message, IntPtr onSuccessPtr, IntPtr onErrorPtr);
    private delegate void UnmanagedValidateNicknameSuccessHandler(bool isValid, string validationMessage, IntPtr onSuccessPtr, IntPtr onErrorPtr);
    private delegate void UnmanagedGetUserProfilesSuccessHandler(string milenorUsers);
}
