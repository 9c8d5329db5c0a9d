using UnityEngine;
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

public class MilenorMailbox : MonoBehaviour
{
    // Delegate types
    public delegate void StateChangedDelegate (State state);
    public delegate void MessagesReceivedDelegate (List<MailboxMessage> messages);

    // Event handlers
    /// <summary>
    /// Occurs when state changed.
    /// </summary>
    public static event StateChangedDelegate StateChanged;

    /// <summary>
    /// Occurs when messages received.
    /// </summary>
    public static event MessagesReceivedDelegate MessagesReceived;

    public enum State
    {
        STATE_UNSYNCHRONIZED, 
        STATE_SYNCHRONIZING,
        STATE_SYNCHRONIZED
    }

    // Error codes
    public enum ErrorCode
    {
        // unspecified error
        ERROR_UNSPECIFIED, 
        // The parameters were specified incorrectly.
        ERROR_INVALID_PARAMETERS,
        // The request was valid but not permitted due to authentication or resource restrictions.
        ERROR_NOT_PERMITTED,
        // The request could not be handled because the backend was down.
        ERROR_SERVICE_NOT_AVAILABLE
    }

    //
    // Delegates & native interfaces
    //
    private static bool _IsInitialized = false;

    // Send

    public delegate void SendSuccess();
    public delegate void SendSuccessDelegate(int onSuccessPtr, int onErrorPtr);
    public delegate void SendError(ErrorCode errorCode);
    public delegate void SendErrorDelegate(ErrorCode errorCode, int onSuccessPtr, int onErrorPtr);

    // Erase

    public delegate void EraseSuccess();
    public delegate void EraseSuccessDelegate(int onSuccessPtr, int onErrorPtr);
    public delegate void EraseError(ErrorCode errorCode);
    public delegate void EraseErrorDelegate(ErrorCode errorCode, int onSuccessPtr, int onErrorPtr);

    // State
    public delegate void StateChangedCallBackDelegate(int state);

    // C# -> Native function declarations

    [DllImport("__Internal", EntryPoint="_milenor_mailbox_initialize")]
    static extern void _milenor_mailbox_initialize();

    [DllImport("__Internal", EntryPoint="_milenor_mailbox_state")]
    static extern int _milenor_mailbox_state();

    [DllImport("__Internal", EntryPoint="_milenor_mailbox_send")]
    static extern void _milenor_mailbox_send(string accountId, string content, IntPtr successCallback, IntPtr errorCallback);

    [DllImport("__Internal", EntryPoint="_milenor_mailbox_getMessages")]
    static extern string _milenor_mailbox_getMessages();

    [DllImport("__Internal", EntryPoint="_milenor_mailbox_erase_messages")]
    static extern void _milenor_mailbox_erase_messages(string messageId, IntPtr successCallback, IntPtr errorCallback);

    [DllImport("__Internal", EntryPoint="_milenor_mailbox_sync")]
    static extern void _milenor_mailbox_sync();

    [DllImport("__Internal", EntryPoint="_milenor_mailbox_startMonitoring")]
    static extern void _milenor_mailbox_startMonitoring();

    [DllImport("__Internal", EntryPoint="_milenor_mailbox_stopMonitoring")]
    static extern void _milenor_mailbox_stopMonitoring();

    public delegate void MessagesReceivedCallbackDelegate(string message);

    [DllImport("__Internal", EntryPoint="_milenor_mailbox_setCallbacks")]
    static extern void _milenor_mailbox_setCallbacks(SendSuccessDelegate sendSuccessCBDispatcher,
                                                     SendErrorDelegate errorCBDispatcher,
                                                     EraseSuccessDelegate eraseSuccessCBDispatcher,
                                                     EraseErrorDelegate eraseErrorCBDispatcher,
                                                     StateChangedCallBackDelegate stateChanged,
                                                     MessagesReceivedCallbackDelegate messageReceived);

    [DllImport("__Internal", EntryPoint="_milenor_mailbox_cleanup")]
    static extern void _milenor_mailbox_cleanup();

    // Interface

    /// <summary>
    /// Initialize this instance, i.e. sets up callbacks.
    /// </summary>
    static void Initialize()
    {
        #if UNITY_IPHONE && !UNITY_EDITOR
        if(_IsInitialized) 
        {
            return;
        }
        _milenor_mailbox_setCallbacks(OnSendSuccess, OnSendError, OnEraseSuccess, OnEraseError, onStateChanged, onMessagesReceived);
      
        _milenor_mailbox_initialize();
        
        _IsInitialized = true;
        #endif
    }

    /// <summary>
    /// Cleanup this instance with calls into the native C library.
    /// </summary>
    public static void Cleanup()
    {
        #if UNITY_IPHONE && !UNITY_EDITOR
        _milenor_mailbox_cleanup();
        #endif
    }

    /// <summary>
    /// Send the specified accontId, content, onSendSuccess and onSendError.
    /// </summary>
    /// <param name="accontId">Account identifier.</param>
    /// <param name="content">Content.</param>
    /// <param name="onSuccess">On send success.</param>
    /// <param name="onError">On send error.</param>
    public static void Send (string accontId, string content, SendSuccess onSuccess, SendError onError)
    {
        #if UNITY_IPHONE && !UNITY_EDITOR
        IntPtr onSuccessPtr = GCHandle.ToIntPtr(GCHandle.Alloc(onSuccess));
        IntPtr onErrorPtr = GCHandle.ToIntPtr(GCHandle.Alloc(onError));

        _milenor_mailbox_send(accontId, content, onSuccessPtr, onErrorPtr);
        #endif
    }


    /// <summary>
    /// Erase the specified mail, onEraseSuccess and onEraseError.
    /// </summary>
    /// <param name="messageId">Message identifier.</param>
    /// <param name="onSuccess">On erase success.</param>
    /// <param name="onError">On erase error.</param>
    public static void Erase (string messageId, EraseSuccess onSuccess, EraseError onError)
    {
        #if UNITY_IPHONE && !UNITY_EDITOR
        IntPtr onSuccessPtr = GCHandle.ToIntPtr(GCHandle.Alloc(onSuccess));
        IntPtr onErrorPtr = GCHandle.ToIntPtr(GCHandle.Alloc(onError));
        _milenor_mailbox_erase_messages(messageId, onSuccessPtr, onErrorPtr);
        #endif
    }


    /// <summary>
    /// Sync this instance.
    /// </summary>
    public static void Sync()
    {
        #if UNITY_IPHONE && !UNITY_EDITOR
        _milenor_mailbox_sync();
        #endif
    }

    /// <summary>
    /// Starts monitoring.
    /// </summary>
    public static void StartMonitoring()
    {
        #if UNITY_IPHONE && !UNITY_EDITOR
        _milenor_mailbox_startMonitoring();
        #endif
    }

    /// <summary>
    /// Stops monitoring.
    /// </summary>
    public static void StopMonitoring()
    {
        #if UNITY_IPHONE && !UNITY_EDITOR
        _milenor_mailbox_stopMonitoring();
        #endif
    }

    //
    // Private methods
    //
    static void _FreeGCHandleForPtr (IntPtr ptrToBeFreed)
    {
        GCHandle gcHandle = (GCHandle)ptrToBeFreed;
        gcHandle.Free ();
    }


    //
    // Event bindings
    //

    // Send

    [MonoPInvokeCallback (typeof(SendSuccessDelegate))]
    public static void OnSendSuccess (int onSuccessPtr, int onErrorPtr)
    {
        
        SendSuccess handler = (SendSuccess)GCHandle.FromIntPtr ((IntPtr)onSuccessPtr).Target;
        handler ();

        _FreeGCHandleForPtr ((IntPtr)onSuccessPtr);
        _FreeGCHandleForPtr ((IntPtr)onErrorPtr);
    }

    [MonoPInvokeCallback (typeof(SendErrorDelegate))]
    public static void OnSendError (ErrorCode errorCode, int onSuccessPtr, int onErrorPtr)
    {
        SendError handler = (SendError)GCHandle.FromIntPtr((IntPtr)onErrorPtr).Target;
        handler(errorCode);

        _FreeGCHandleForPtr ((IntPtr)onSuccessPtr);
        _FreeGCHandleForPtr ((IntPtr)onErrorPtr);
    }

    // Erase

    [MonoPInvokeCallback (typeof(EraseSuccessDelegate))]
    public static void OnEraseSuccess (int onSuccessPtr, int onErrorPtr)
    {
        EraseSuccess handler = (EraseSuccess)GCHandle.FromIntPtr((IntPtr)onSuccessPtr).Target;
        handler();
        
        _FreeGCHandleForPtr ((IntPtr)onSuccessPtr);
        _FreeGCHandleForPtr ((IntPtr)onErrorPtr);
    }


    [MonoPInvokeCallback (typeof(EraseErrorDelegate))]
    public static void OnEraseError (ErrorCode errorCode, int onSuccessPtr, int onErrorPtr)
    {
        EraseError handler = (EraseError)GCHandle.FromIntPtr ((IntPtr)onErrorPtr).Target;
        handler (errorCode);
        
        _FreeGCHandleForPtr ((IntPtr)onSuccessPtr);
        _FreeGCHandleForPtr ((IntPtr)onErrorPtr);
    }

    // Monitoring

    [MonoPInvokeCallback (typeof(StateChangedCallBackDelegate))]
    public static void onStateChanged(int st)
    {
        var handler = StateChanged;
        if(handler != null)
            handler((State)st);
    }

    [MonoPInvokeCallback (typeof(MessagesReceivedCallbackDelegate))]
    public static void onMessagesReceived(string messagesJson)
    {
        var handler = MessagesReceived;

        if(handler != null) {
            var decoded = MiniJSON.Json.Deserialize(messagesJson) as List<object>;
            var mails = new List<MailboxMessage>();

            if(decoded != null) {
                foreach(var jsonMail in decoded) {
                    var jsonDictMail = (Dictionary<string, object>)jsonMail;
                    var mail = new MailboxMessage(jsonDictMail);
                    if(mail != null) mails.Add(mail);
                }
            }
            handler(mails);
        }
    }

    void Awake() {
        Initialize();
    }

    void OnApplicationQuit() {
        Cleanup();
    }
}
