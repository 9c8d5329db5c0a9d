using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;


/*
 * Creates a milenor actor from MilenorActorProxy data
 */
public class MilenorCreateActorRequest : MilenorActorRequest
{	
	#if UNITY_IOS && !UNITY_EDITOR
	[DllImport("__Internal")]
	private static extern void _milenor_messaging_create_remote_actor(ref MilenorActorProxy.ActorDescriptor actorDescriptor, string permissionsJson);
	#endif	
	
	private Dictionary<string, MilenorActorProxy.Permission> m_permissions;
	
	public MilenorCreateActorRequest(MilenorActorProxy actor): base(actor)
	{
	}
	
	public MilenorCreateActorRequest(MilenorActorProxy actor, Dictionary<string, MilenorActorProxy.Permission> permissions): base(actor) 
    {
		this.m_permissions = permissions;
	}

	public Dictionary<string, MilenorActorProxy.Permission> Permissions
	{
		set
		{
			this.m_permissions = value;
		}
	}
	
	protected override void _StartRequest()
	{
		#if UNITY_IOS && !UNITY_EDITOR
		RegisterCallbacks();
		_milenor_messaging_create_remote_actor(ref RemoteActor.Descriptor, RemoteActor.PermissionsToJson(this.m_permissions));
		#endif		
	}
	
	private void RegisterCallbacks()
	{
		#if UNITY_IOS && !UNITY_EDITOR
		RemoteActor.OnActorCreationError += OnRemoteActorCreationError;
		RemoteActor.OnActorCreated += OnRemoteActorCreated;
		#endif
	}
	
	private void UnregisterCallbacks()
	{
		#if UNITY_IOS && !UNITY_EDITOR
		RemoteActor.OnActorCreationError -= OnRemoteActorCreationError;
		RemoteActor.OnActorCreated -= OnRemoteActorCreated;
		#endif
	}
	
	private void OnRemoteActorCreated(MilenorActorProxy actor)
	{
		Debug.Log("OnRemoteActorCreated called");
		Debug.Log(actor.ToJson());
		
		Save(actor);
		UnregisterCallbacks();
	}
	
	private void OnRemoteActorCreationError(MilenorActorProxy actor, MilenorActorProxy.Error theError)
	{
		Save(actor);
		UnregisterCallbacks();
	}
}
