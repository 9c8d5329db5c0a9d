using UnityEngine;
using System.Runtime.InteropServices;


public class MilenorNotificationService : MonoBehaviour
{
#if !UNITY_EDITOR && UNITY_IOS

    // Callback delegate definitions
    public delegate void SuccessHandler();
    public delegate void ErrorHandler(int status, string errorMsg);

    // dll functions
    [DllImport("__Internal")]
    private static extern void _milenor_notificationService_destroy();

    [DllImport("__Internal")]
    private static extern void _milenor_notificationService_initialize(string deviceToken);

    [DllImport("__Internal")]
    private static extern void _milenor_notificationService_registerDevice();

    [DllImport("__Internal")]
    private static extern void _milenor_notificationService_unRegisterDevice();

    [DllImport("__Internal")]
    private static extern void _milenor_notificationService_setCallbacks(SuccessHandler registerSuccessCallback, ErrorHandler registerErrorCallback, SuccessHandler unregisterSuccessCallback, ErrorHandler unregisterErrorCallback);

    public static event SuccessHandler RegisterSuccess;
    public static event ErrorHandler RegisterError;
    public static event SuccessHandler UnregisterSuccess;
    public static event ErrorHandler UnregisterError;

    public static void Initialize(string deviceToken)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _milenor_notificationService_initialize(deviceToken);
        }

        _milenor_notificationService_setCallbacks (OnRegisterSuccess, 
                                                   OnRegisterError, 
                                                   OnUnegisterSuccess, 
                                                   OnUnregisterError);
    }

    void OnDestroy ()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _milenor_notificationService_destroy ();
            _milenor_notificationService_setCallbacks (null, null, null, null);
        }
    }

    public static void RegisterDevice ()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _milenor_notificationService_registerDevice ();

        }
    }

    public static void UnregisterDevice ()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _milenor_notificationService_unRegisterDevice ();
        }
    }

    [MonoPInvokeCallback (typeof (SuccessHandler))]
    protected static void OnRegisterSuccess ()
    {
        if (RegisterSuccess != null)
        {
            RegisterSuccess ();
        }
    }

    [MonoPInvokeCallback (typeof (ErrorHandler))]
    protected static void OnRegisterError (int status, string errorMsg)
    {
		if (RegisterError != null)
		{
			RegisterError (status, errorMsg);
		}
    }

    [MonoPInvokeCallback (typeof (SuccessHandler))]
    protected static void OnUnegisterSuccess ()
    {
        if (UnregisterSuccess != null)
        {
            UnregisterSuccess ();
        }
    }

    [MonoPInvokeCallback (typeof (ErrorHandler))]
    protected static void OnUnregisterError (int status, string errorMsg)
    {
		if (UnregisterError != null)
		{
			UnregisterError (status, errorMsg);
		}
    }
#endif
}
