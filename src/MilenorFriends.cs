using UnityEngine;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;


using Milenor;

public class MilenorFriends: MonoBehaviour {

	public enum ConnectionError
	{
		NoError,
		NotSupportedError,
		IsConnectingError,
		ConnectionFailedError
	}
	public delegate void ConnectSuccessHandler(MilenorSocialNetworkProfile socialNetworkProfile);
	public delegate void ConnectErrorHandler(MilenorSocialNetworkProfile.SocialNetwork network, ConnectionError errorCode);

	public enum IsConnectedError
	{
		NoError,
		NotSupportedError,
		NoProfileError,
		NotLoggedInError,
		UIDNotMatchingError
	}
	public delegate void IsConnectedSuccessHandler(MilenorSocialNetworkProfile profileInIdentity, MilenorSocialNetworkProfile profileInDevice, MilenorSocialNetworkProfile.SocialNetwork network);
	public delegate void IsConnectedErrorHandler(MilenorSocialNetworkProfile profileInIdentity, MilenorSocialNetworkProfile profileInDevice, MilenorSocialNetworkProfile.SocialNetwork network, IsConnectedError errorCode);

	public delegate void DisconnectSuccessHandler(MilenorSocialNetworkProfile.SocialNetwork network);
	public delegate void DisconnectErrorHandler(MilenorSocialNetworkProfile.SocialNetwork network);

	public enum GetFriendsError
	{
		NoError,
		ServiceNotAvailableError,
		NetworkFailureError,
	}
	public delegate void GetFriendsSuccessHandler(List<MilenorUser> users);
	public delegate void GetFriendsErrorHandler(GetFriendsError errorCode);

	private static bool _IsInitialized = false;
	
	private delegate void UnmanagedConnectSuccessHandler(string connectedDataJson, int onSuccessPtr, int onErrorPtr);
	private delegate void UnmanagedConnectErrorHandler(int network, int errorCode, int onSuccessPtr, int onErrorPtr);
	
	private delegate void UnmanagedIsConnectedSuccessHandler(string profileInIdentityJson, string profileInDeviceJson, int network, int onSuccessPtr, int onErrorPtr);
	private delegate void UnmanagedIsConnectedErrorHandler(string profileInIdentityJson, string profileInDeviceJson, int network, int errorCode, int onSuccessPtr, int onErrorPtr);
	
	private delegate void UnmanagedGetFriendsSuccessHandler(string friendsArrayJson, int onSuccessPtr, int onErrorPtr);
	private delegate void UnmanagedGetFriendsErrorHandler(int errorCode, int onSuccessPtr, int onErrorPtr);
	
	private delegate void UnmanagedDisconnectSuccessHandler(int network, int onSuccessPtr, int onErrorPtr);
	private delegate void UnmanagedDisconnectErrorHandler(int network, int onSuccessPtr, int onErrorPtr);
	
	#if UNITY_IOS && !UNITY_EDITOR
	
	// MARK: Native functions
	[DllImport("__Internal")]
	private static extern void _milenor_friends_initialize(MilenorSocialNetworkProfile.SocialNetwork[] networks, int size);
	[DllImport("__Internal")]
	private static extern void _milenor_friends_destroy();
	[DllImport("__Internal")]
	private static extern void _milenor_friends_connect(IntPtr onSuccess, IntPtr onError, MilenorSocialNetworkProfile.SocialNetwork  socialNetwork);
	[DllImport("__Internal")]
	private static extern void _milenor_friends_is_connected(IntPtr onSuccess, IntPtr onError, MilenorSocialNetworkProfile.SocialNetwork  socialNetwork);
	[DllImport("__Internal")]
	private static extern void _milenor_friends_get_friends (IntPtr onSuccess, IntPtr onError);
	[DllImport("__Internal")]
	private static extern void _milenor_friends_disconnect(IntPtr onSuccess, IntPtr onError, MilenorSocialNetworkProfile.SocialNetwork socialNetwork);
	[DllImport("__Internal")]
	private static extern void _milenor_friends_setCallbacks(
		UnmanagedConnectSuccessHandler onConnectSuccess,
		UnmanagedConnectErrorHandler onConnectError,
		UnmanagedIsConnectedSuccessHandler onIsConnectedSuccess, 
		UnmanagedIsConnectedErrorHandler onIsConnectedError, 
		UnmanagedGetFriendsSuccessHandler onGetFriendsSuccess, 
		UnmanagedGetFriendsErrorHandler onGetFriendsError, 
		UnmanagedDisconnectSuccessHandler onDisconnectSuccess, 
		UnmanagedDisconnectErrorHandler onDisconnectError);
	
	#endif
	
	void Awake () {
		DontDestroyOnLoad (transform.gameObject);
	}

	private void OnApplicationQuit() {
		#if UNITY_IOS && !UNITY_EDITOR
		Milenor.Debug.Log ("MilenorFriends - destroy - called");
		_milenor_friends_destroy();
		#else
		Milenor.Debug.LogWarning ("MilenorFriends - destroy - not supported on platform");
		#endif
	}

	public static void Initialize() {
		#if UNITY_IOS && !UNITY_EDITOR
		Milenor.Debug.Log ("MilenorFriends - initialize called");
		if (!_IsInitialized) {
			_milenor_friends_setCallbacks(OnConnectSuccess, OnConnectError, OnIsConnectedSuccess, OnIsConnectedError, OnGetFriendsSuccess, OnGetFriendsError, onDisconnectSuccess, onDisconnectError);
			_milenor_friends_initialize(null, 0);
			_IsInitialized = true;
		}
		#else
		Milenor.Debug.LogWarning ("MilenorFriends - initialize - not supported on platform");
		#endif
	}
	
	public static void Connect(MilenorSocialNetworkProfile.SocialNetwork socialNetwork, ConnectSuccessHandler onConnected, ConnectErrorHandler onError) {
		#if UNITY_IOS && !UNITY_EDITOR
		_milenor_friends_connect(
			(IntPtr)GCHandle.Alloc (onConnected),
			(IntPtr)GCHandle.Alloc (onError),
			socialNetwork);
		#else
		Milenor.Debug.LogWarning ("MilenorLogin - Connect - not supported on platform");
		#endif
	}
	
	public static void Disconnect(MilenorSocialNetworkProfile.SocialNetwork socialNetwork, DisconnectSuccessHandler onDisconnected, DisconnectErrorHandler onError) {
		#if UNITY_IOS && !UNITY_EDITOR		
		_milenor_friends_disconnect(
			(IntPtr)GCHandle.Alloc (onDisconnected),
			(IntPtr)GCHandle.Alloc (onError),
			socialNetwork);
		#else
		Milenor.Debug.LogWarning ("MilenorLogin - Disconnect - not supported on platform");
		#endif
	}

	public static void IsConnected(MilenorSocialNetworkProfile.SocialNetwork socialNetwork, IsConnectedSuccessHandler onSuccess, IsConnectedErrorHandler onError) {
		#if UNITY_IOS && !UNITY_EDITOR		
		_milenor_friends_is_connected (
			(IntPtr)GCHandle.Alloc (onSuccess),
			(IntPtr)GCHandle.Alloc (onError),
			socialNetwork
		);
		#else
		Milenor.Debug.LogWarning ("MilenorLogin - isConnected - not supported on platform");
		#endif
	}

	public static void GetFriends(GetFriendsSuccessHandler onSuccess, GetFriendsErrorHandler onError) {
		#if UNITY_IOS && !UNITY_EDITOR	
		_milenor_friends_get_friends(
			(IntPtr)GCHandle.Alloc (onSuccess),
			(IntPtr)GCHandle.Alloc (onError)
		);
		#else
		Milenor.Debug.LogWarning ("MilenorLogin - getFriends - not supported on platform");
		#endif
	}

	private static void _FreeGCHandleForPtr(IntPtr ptrToBeFreed){
		if (ptrToBeFreed != IntPtr.Zero) {
			GCHandle handle = (GCHandle) ptrToBeFreed;
			handle.Free ();
		}
	}

	[MonoPInvokeCallback(typeof(UnmanagedConnectSuccessHandler))]
	public static void OnConnectSuccess (string networkProfileJson, int onSuccessPtr, int onErrorPtr){
		#if UNITY_IOS && !UNITY_EDITOR
		Milenor.Debug.Log ("MilenorLogin - OnLoginSuccess - called: " + onSuccessPtr + " -- " + onErrorPtr);
		if (onSuccessPtr != 0) {
			GCHandle onSucccessHandle = (GCHandle)(IntPtr)onSuccessPtr;
			Milenor.Debug.Log ("MilenorLogin - OnConnectSuccess - called: onSucccessHandle - " + onSucccessHandle);
			if (onSucccessHandle.Target != null) {
				Milenor.Debug.Log ("MilenorLogin - OnConnectSuccess - called: networkProfileJson - " + networkProfileJson);
				
				var networkProfile = new MilenorSocialNetworkProfile(new MilenorLocalData(networkProfileJson));
				((ConnectSuccessHandler) onSucccessHandle.Target)(networkProfile);
			}
		}

		_FreeGCHandleForPtr ((IntPtr)onSuccessPtr);
		_FreeGCHandleForPtr ((IntPtr)onErrorPtr);
		#endif
	}

	[MonoPInvokeCallback(typeof(UnmanagedConnectErrorHandler))]
	public static void OnConnectError (int network, int errorCode, int onSuccessPtr, int onErrorPtr){
		#if UNITY_IOS && !UNITY_EDITOR
		Milenor.Debug.Log ("MilenorLogin - OnConnectError - called: " + onSuccessPtr + " -- " + onErrorPtr + ", network: " + network + ",error: " + errorCode);
		if (onErrorPtr != 0) {
			GCHandle onErrorHandle = (GCHandle)(IntPtr)onErrorPtr;
			if (onErrorHandle.Target != null) {
				((ConnectErrorHandler) onErrorHandle.Target)((MilenorSocialNetworkProfile.SocialNetwork) network, (ConnectionError) errorCode);
			}
		}

		_FreeGCHandleForPtr ((IntPtr)onSuccessPtr);
		_FreeGCHandleForPtr ((IntPtr)onErrorPtr);
		#endif
	}

	[MonoPInvokeCallback(typeof(UnmanagedIsConnectedSuccessHandler))]
	public static void OnIsConnectedSuccess (string profileInIdentityJson, string profileInDeviceJson, int network, int onSuccessPtr, int onErrorPtr){
		#if UNITY_IOS && !UNITY_EDITOR
		Milenor.Debug.Log ("MilenorLogin - OnIsConnectedSuccess - called: network - " + network);
		Milenor.Debug.Log ("MilenorLogin - OnIsConnectedSuccess - called: profileInIdentityJson - " + profileInIdentityJson);
		Milenor.Debug.Log ("MilenorLogin - OnIsConnectedSuccess - called: profileInDeviceJson - " + profileInDeviceJson);
		Milenor.Debug.Log ("MilenorLogin - OnIsConnectedSuccess - called: " + onSuccessPtr + " -- " + onErrorPtr);

		if (onSuccessPtr != 0) {
			GCHandle onSuccessHandle = (GCHandle)(IntPtr)onSuccessPtr;
			if (onSuccessHandle.Target != null) {

				var profileInDevice = new JSONObjectHandler (profileInDeviceJson);
				var profileId = profileInDevice ["identity"];

				MilenorSocialNetworkProfile profileInDeviceInstance = null;
				if (profileId != null) {
					profileInDeviceInstance = new MilenorSocialNetworkProfile(new MilenorLocalData(profileInDeviceJson));
				}

				((IsConnectedSuccessHandler) onSuccessHandle.Target)(new MilenorSocialNetworkProfile (new MilenorLocalData(profileInIdentityJson)), 
					profileInDeviceInstance, (MilenorSocialNetworkProfile.SocialNetwork) network);
			}
		}

		_FreeGCHandleForPtr ((IntPtr)onSuccessPtr);
		_FreeGCHandleForPtr ((IntPtr)onErrorPtr);
		#endif
	}

	[MonoPInvokeCallback(typeof(UnmanagedIsConnectedErrorHandler))]
	public static void OnIsConnectedError (string profileInIdentityJson, string profileInDeviceJson, int network, int errorCode, int onSuccessPtr, int onErrorPtr){
		#if UNITY_IOS && !UNITY_EDITOR
		if (errorCode == (int) IsConnectedError.NotLoggedInError) {
			if (onSuccessPtr != 0) {
				GCHandle onSuccessHandle = (GCHandle)(IntPtr)onSuccessPtr;
				if (onSuccessHandle.Target != null) {

					var profileInDevice = new JSONObjectHandler (profileInDeviceJson);
					var profileId = profileInDevice ["identity"];

					MilenorSocialNetworkProfile profileInDeviceInstance = null;
					if (profileId != null) {
						profileInDeviceInstance = new MilenorSocialNetworkProfile(new MilenorLocalData(profileInDeviceJson));
					}

					((IsConnectedSuccessHandler) onSuccessHandle.Target)(new MilenorSocialNetworkProfile (new MilenorLocalData(profileInIdentityJson)), 
						profileInDeviceInstance, (MilenorSocialNetworkProfile.SocialNetwork) network);
				}
			}
		} else {
			if (onErrorPtr != 0) {
				GCHandle onErrorHandle = (GCHandle)(IntPtr)onErrorPtr;
				if (onErrorHandle.Target != null) {
					((IsConnectedErrorHandler) onErrorHandle.Target)(new MilenorSocialNetworkProfile (new MilenorLocalData(profileInIdentityJson)), 
						new MilenorSocialNetworkProfile (new MilenorLocalData(profileInDeviceJson)), (MilenorSocialNetworkProfile.SocialNetwork) network, (IsConnectedError) errorCode);			
				}
			}
		}

		_FreeGCHandleForPtr ((IntPtr)onSuccessPtr);
		_FreeGCHandleForPtr ((IntPtr)onErrorPtr);
		#endif
	}

	[MonoPInvokeCallback(typeof(UnmanagedGetFriendsSuccessHandler))]
	public static void OnGetFriendsSuccess(string friendsArrayJson, int onSuccessPtr, int onErrorPtr) {
		#if UNITY_IOS && !UNITY_EDITOR
		Milenor.Debug.Log ("MilenorLogin - OnGetFriendsSuccess - friendsArrayJson - " + friendsArrayJson);
		Milenor.Debug.Log ("MilenorLogin - OnGetFriendsSuccess - " + onSuccessPtr + " -- " + onErrorPtr);
		if (onSuccessPtr != 0) {
			GCHandle onSuccessHandle = (GCHandle)(IntPtr)onSuccessPtr;
			if (onSuccessHandle.Target != null) {
				var users = new List<MilenorUser>();

				var realFriendsArrayJson = new JSONArrayHandler (friendsArrayJson);
				if (realFriendsArrayJson != null) {
					foreach (JSONObjectHandler userJson in realFriendsArrayJson) {
						Milenor.Debug.Log ("MilenorLogin - OnGetFriendsSuccess - userJson - " + userJson);
						if (userJson.Dictionary != null) {
							users.Add (new MilenorUser (userJson));
						}
					}
				}

				((GetFriendsSuccessHandler) onSuccessHandle.Target)(users);
			}
		}

		_FreeGCHandleForPtr ((IntPtr)onSuccessPtr);
		_FreeGCHandleForPtr ((IntPtr)onErrorPtr);
		#endif
	}

	[MonoPInvokeCallback(typeof(UnmanagedGetFriendsErrorHandler))]
	public static void OnGetFriendsError(int errorCode, int onSuccessPtr, int onErrorPtr) {
		#if UNITY_IOS && !UNITY_EDITOR
		Milenor.Debug.Log ("MilenorLogin - OnGetFriendsError - called: errorCode: " + errorCode);
		Milenor.Debug.Log ("MilenorLogin - OnGetFriendsError - called: " + onSuccessPtr + " -- " + onErrorPtr);

		if (onErrorPtr != 0) {
			GCHandle onErrorHandle = (GCHandle)(IntPtr)onErrorPtr;
			if (onErrorHandle.Target != null) {
				((GetFriendsErrorHandler) onErrorHandle.Target)((GetFriendsError) errorCode);
			}
		}

		_FreeGCHandleForPtr ((IntPtr)onSuccessPtr);
		_FreeGCHandleForPtr ((IntPtr)onErrorPtr);
		#endif
	}
	
	[MonoPInvokeCallback(typeof(UnmanagedDisconnectSuccessHandler))]
	public static void onDisconnectSuccess (int network, int onSuccessPtr, int onErrorPtr){
		#if UNITY_IOS && !UNITY_EDITOR
		Milenor.Debug.Log ("MilenorLogin - onDisconnectSuccess - called: " + onSuccessPtr + " -- " + onErrorPtr);
		if (onSuccessPtr != 0) {
			GCHandle onSuccessHandle = (GCHandle)(IntPtr)onSuccessPtr;
			if (onSuccessHandle.Target != null) {
				((DisconnectSuccessHandler) onSuccessHandle.Target)((MilenorSocialNetworkProfile.SocialNetwork) network);
			}
		}

		_FreeGCHandleForPtr ((IntPtr)onSuccessPtr);
		_FreeGCHandleForPtr ((IntPtr)onErrorPtr);
		#endif
	}

	[MonoPInvokeCallback(typeof(UnmanagedDisconnectErrorHandler))]
	public static void onDisconnectError (int network, int onSuccessPtr, int onErrorPtr){
		#if UNITY_IOS && !UNITY_EDITOR
		Milenor.Debug.Log ("MilenorLogin - onDisconnectError - called: " + onSuccessPtr + " -- " + onErrorPtr);
		if (onErrorPtr != 0) {
			GCHandle onErrorHandle = (GCHandle)(IntPtr)onErrorPtr;
			if (onErrorHandle.Target != null) {
				((DisconnectErrorHandler) onErrorHandle.Target)((MilenorSocialNetworkProfile.SocialNetwork) network);
			}
		}

		_FreeGCHandleForPtr ((IntPtr)onSuccessPtr);
		_FreeGCHandleForPtr ((IntPtr)onErrorPtr);
		#endif
	}
}
