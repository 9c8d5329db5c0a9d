// Stand-in for the Milenor SDK's missing managed part: MilenorMessagingImpl, the messaging
// service. It registers the native stand-in's actor callbacks (src declares none), hands each
// answer to the actor whose request is running (the natives answer before they return), and
// shuts the service down when MilenorMessaging quits.
using System;
using System.Runtime.InteropServices;

public class MilenorMessagingImpl
{
    private delegate void ActorHandler(int handle);
    private delegate void ActorErrorHandler(int handle, int error);

    [DllImport("__Internal")]
    private static extern void _milenor_messaging_setCallbacks(ActorHandler created, ActorErrorHandler creationError, ActorHandler deleted, ActorErrorHandler deletionError);

    [DllImport("__Internal")]
    private static extern void _milenor_messaging_cleanup();

    private static MilenorActorProxy _actor;

    internal static void Run(MilenorActorProxy actor, Action request)
    {
        _milenor_messaging_setCallbacks(OnCreated, OnCreationError, OnDeleted, OnDeletionError);
        _actor = actor;
        try { request(); }
        finally { _actor = null; }
    }

    public static void Cleanup()
    {
        Milenor.Debug.Log("MilenorMessaging - cleanup");
        _milenor_messaging_cleanup();
    }

    [MonoPInvokeCallback(typeof(ActorHandler))]
    private static void OnCreated(int handle)
    {
        _actor.Descriptor.milenorActorInternalHandle = handle;
        _actor.Created();
    }

    [MonoPInvokeCallback(typeof(ActorErrorHandler))]
    private static void OnCreationError(int handle, int error)
    {
        _actor.CreationFailed((MilenorActorProxy.Error)error);
    }

    [MonoPInvokeCallback(typeof(ActorHandler))]
    private static void OnDeleted(int handle)
    {
        _actor.Deleted();
    }

    [MonoPInvokeCallback(typeof(ActorErrorHandler))]
    private static void OnDeletionError(int handle, int error)
    {
        _actor.DeletionFailed((MilenorActorProxy.Error)error);
    }
}
