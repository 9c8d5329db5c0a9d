using System;
using UnityEngine;
using System.Runtime.InteropServices;

/*
 * Deletes a milenor actor from MilenorActorProxy data
 */
public class MilenorDeleteActorRequest : MilenorActorRequest
{
	#if UNITY_IOS && !UNITY_EDITOR
	[DllImport("__Internal")]
	private static extern void _milenor_messaging_delete_remote_actor(IntPtr milenorActorProxyHandle);
	#endif
	
	public MilenorDeleteActorRequest(MilenorActorProxy actor): base(actor)
	{
	}
	
	protected override void _StartRequest()
	{
		#if UNITY_IOS && !UNITY_EDITOR
		RegisterCallbacks();
		_milenor_messaging_delete_remote_actor((IntPtr)RemoteActor.Descriptor.milenorActorInternalHandle);
		#endif
	}
	
	private void RegisterCallbacks()
	{
		#if UNITY_IOS && !UNITY_EDITOR
		RemoteActor.OnActorDeletionError += OnRemoteActorDeletionError;
		RemoteActor.OnActorDeleted += OnRemoteActorDeleted;
		#endif
	}
	
	private void UnregisterCallbacks()
	{
		#if UNITY_IOS && !UNITY_EDITOR
		RemoteActor.OnActorDeletionError -= OnRemoteActorDeletionError;
		RemoteActor.OnActorDeleted -= OnRemoteActorDeleted;
		#endif
	}
	
	private void OnRemoteActorDeleted(MilenorActorProxy actor)
	{
		Debug.Log("OnRemoteActorDeleted called");
		Debug.Log(actor.ToJson());
		
		Save(actor);
		
		UnregisterCallbacks();
	}
	
	private void OnRemoteActorDeletionError(MilenorActorProxy actor, MilenorActorProxy.Error theError)
	{
		Save(actor);
		UnregisterCallbacks();
	}
}
