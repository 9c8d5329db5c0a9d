/*
 * Public entry point for sharing and app requests. Its static methods forward unchanged to
 * MilenorSocialManagerImpl, which makes the native call and later invokes the given success or
 * error delegate.
 */
using UnityEngine;
using Milenor;

public class MilenorSocialManager : MonoBehaviour
{
    // Callback delegate definitions
    public delegate void ShareSuccessHandler(string sharedPostId, SocialService service);
    public delegate void SendAppRequestSuccessHandler(SocialService service);
    public delegate void ErrorHandler(RequestError error, SocialService service);

    public enum RequestError
    {
        CANCELED = 0,
        FAILED   = 1,
    }

    public static void Share (SharingRequest request, SocialService service, ShareSuccessHandler onSuccess, ErrorHandler onError)
    {
        MilenorSocialManagerImpl.Share (request, service, onSuccess, onError);
    }

    public static void SendAppRequest (AppRequest request, SocialService service, SendAppRequestSuccessHandler onSuccess, ErrorHandler onError)
    {
        MilenorSocialManagerImpl.SendAppRequest (request, service, onSuccess, onError);
    }

    /// <summary>
    /// Registers native callbacks early. Share and SendAppRequest also initialize lazily without an
    /// awakened instance.
    /// </summary>
    private void Awake ()
    {
        MilenorSocialManagerImpl.Initialize ();
    }
}
