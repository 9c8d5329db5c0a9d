/*
 * Bridges social sharing and app requests to native iOS code. Initialize registers three static
 * callbacks with the native layer once, and only on an iPhone player; Share and SendAppRequest
 * call it first and do nothing when it did not take effect. Each request wraps the caller's
 * success and error delegates in GCHandles and hands them to native code as opaque pointers. The
 * native side passes both pointers back to a static callback, which takes the delegate it needs,
 * frees both handles and then invokes it.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;

namespace Milenor
{
    internal class MilenorSocialManagerImpl
    {
        /// <summary>
        /// Marshalled form of AppRequest passed by ref to native code; the user id collection is
        /// flattened into one string field.
        /// </summary>
        private struct AppRequestInternal
        {
            public AppRequest.UserInteractionMode userInteractionMode;
            public string userIds;
            public string title;
            public string message;
        }

        // Callback delegate definitions
        private delegate void ShareSuccessHandler(string sharedPostId, SocialService service, IntPtr onSuccessPtr, IntPtr onErrorPtr);
        private delegate void SendAppRequestSuccessHandler(SocialService service, IntPtr onSuccessPtr, IntPtr onErrorPtr);
        private delegate void ErrorHandler(MilenorSocialManager.RequestError error, SocialService service, IntPtr onSuccessPtr, IntPtr onErrorPtr);

        // dll functions
        [DllImport("__Internal")]
        private static extern void _milenor_social_manager_share(ref SharingRequest request, SocialService service, IntPtr onSuccess, IntPtr onError);

        [DllImport("__Internal")]
        private static extern void _milenor_social_manager_send_app_request(ref AppRequestInternal request, SocialService service, IntPtr onSuccess, IntPtr onError);

        [DllImport("__Internal")]
        private static extern void _milenor_social_manager_setCallbacks(ShareSuccessHandler shareSuccessHandler, SendAppRequestSuccessHandler sendAppRequestSuccessHandler, ErrorHandler errorHandler);

        /// <summary>
        /// Becomes true only after the native callbacks are registered. It stays false off-device,
        /// so Share and SendAppRequest return early there.
        /// </summary>
        private static bool _IsInitialized = false;

        public static void Initialize ()
        {
            // Repeat calls skip re-registration. Non-iPhone platforms never register, which leaves
            // _IsInitialized false.
            if (_IsInitialized || Application.platform != RuntimePlatform.IPhonePlayer)
            {
                return;
            }

            _milenor_social_manager_setCallbacks (onShareSuccess, onSendAppRequestSuccess, onError);
            _IsInitialized = true;
        }

        public static void Share (SharingRequest request, SocialService service, MilenorSocialManager.ShareSuccessHandler onSuccess, MilenorSocialManager.ErrorHandler onError)
        {
            Initialize ();
            if (!_IsInitialized)
            {
                return;
            }

            // Alloc keeps the delegate alive and gives native code a stable pointer to it. A null
            // delegate becomes IntPtr.Zero, which the callbacks skip. These handles are freed only
            // inside the static callbacks.
            IntPtr onSuccessPtr = onSuccess != null ? GCHandle.ToIntPtr (GCHandle.Alloc (onSuccess)) : IntPtr.Zero;
            IntPtr onErrorPtr = onError != null ? GCHandle.ToIntPtr (GCHandle.Alloc (onError)) : IntPtr.Zero;

            _milenor_social_manager_share (ref request, service, onSuccessPtr, onErrorPtr);
        }

        public static void SendAppRequest (AppRequest request, SocialService service, MilenorSocialManager.SendAppRequestSuccessHandler onSuccess, MilenorSocialManager.ErrorHandler onError)
        {
            Initialize ();
            if (!_IsInitialized)
            {
                return;
            }

            AppRequestInternal requestInternal = new AppRequestInternal ();
            requestInternal.userInteractionMode = request.userInteractionMode;
            // For example, ids {"a","b"} become "a,b". A null collection stays null instead of
            // becoming an empty string.
            requestInternal.userIds = request.userIds != null ? string.Join (",", request.userIds) : null;
            requestInternal.title = request.title;
            requestInternal.message = request.message;

            IntPtr onSuccessPtr = onSuccess != null ? GCHandle.ToIntPtr (GCHandle.Alloc (onSuccess)) : IntPtr.Zero;
            IntPtr onErrorPtr = onError != null ? GCHandle.ToIntPtr (GCHandle.Alloc (onError)) : IntPtr.Zero;

            _milenor_social_manager_send_app_request (ref requestInternal, service, onSuccessPtr, onErrorPtr);
        }

        /// <summary>
        /// Ignores IntPtr.Zero, so callbacks can free both pointers even when the caller passed a
        /// null delegate.
        /// </summary>
        private static void _FreeGCHandleForPtr (IntPtr ptr)
        {
            if (ptr != IntPtr.Zero)
            {
                GCHandle.FromIntPtr (ptr).Free ();
            }
        }

        /// <summary>
        /// The attribute lets native code call this static method under iOS ahead-of-time
        /// compilation.
        /// </summary>
        [MonoPInvokeCallback (typeof (ShareSuccessHandler))]
        private static void onShareSuccess (string sharedPostId, SocialService service, IntPtr onSuccessPtr, IntPtr onErrorPtr)
        {
            // The Target is read before the handles are freed. The local reference keeps the
            // delegate usable after Free.
            MilenorSocialManager.ShareSuccessHandler handler = onSuccessPtr != IntPtr.Zero
                ? GCHandle.FromIntPtr (onSuccessPtr).Target as MilenorSocialManager.ShareSuccessHandler
                : null;

            _FreeGCHandleForPtr (onSuccessPtr);
            // The unused error handle is freed too, since no other callback for this request will
            // release it.
            _FreeGCHandleForPtr (onErrorPtr);

            if (handler != null)
            {
                handler (sharedPostId, service);
            }
        }

        [MonoPInvokeCallback (typeof (SendAppRequestSuccessHandler))]
        private static void onSendAppRequestSuccess (SocialService service, IntPtr onSuccessPtr, IntPtr onErrorPtr)
        {
            MilenorSocialManager.SendAppRequestSuccessHandler handler = onSuccessPtr != IntPtr.Zero
                ? GCHandle.FromIntPtr (onSuccessPtr).Target as MilenorSocialManager.SendAppRequestSuccessHandler
                : null;

            _FreeGCHandleForPtr (onSuccessPtr);
            _FreeGCHandleForPtr (onErrorPtr);

            if (handler != null)
            {
                handler (service);
            }
        }

        [MonoPInvokeCallback (typeof (ErrorHandler))]
        private static void onError (MilenorSocialManager.RequestError error, SocialService service, IntPtr onSuccessPtr, IntPtr onErrorPtr)
        {
            // Picks the error delegate instead of the success one, and still frees both handles.
            MilenorSocialManager.ErrorHandler handler = onErrorPtr != IntPtr.Zero
                ? GCHandle.FromIntPtr (onErrorPtr).Target as MilenorSocialManager.ErrorHandler
                : null;

            _FreeGCHandleForPtr (onSuccessPtr);
            _FreeGCHandleForPtr (onErrorPtr);

            if (handler != null)
            {
                handler (error, service);
            }
        }
    }
}
