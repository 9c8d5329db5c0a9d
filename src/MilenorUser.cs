/*
 * Represents a user account (account id, nickname, avatar URL, description, social network
 * profiles) and fetches avatar images through native code. GetAvatar registers the two static
 * callbacks with the native side on its first call. It then pins the caller's success and error
 * delegates with GCHandles and passes their pointers along. The native side later calls
 * OnGetAvatarSuccess or OnGetAvatarError with both pointers, and each callback resolves its own
 * delegate, frees both handles and invokes it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using AOT;

/// <summary>
///  User class.
/// </summary>
public class MilenorUser
{
	public delegate void GetAvatarErrorDelegate(int errorcode, string message);
	/// <summary>
	/// Native-facing form of the error delegate that also carries both handle pointers as ints, so
	/// the callback can find and free them.
	/// </summary>
	public delegate void GetAvatarErrorInternalDelegate(int errorcode, string message, int onSuccessPtr, int onErrorPtr);
	public delegate void GetAvatarSuccessDelegate(string path);
	/// <summary>
	/// Native-facing form of the success delegate, with the same two pointer parameters.
	/// </summary>
	public delegate void GetAvatarSuccessInternalDelegate(string path, int onSuccessPtr, int onErrorPtr);
	public enum UserType
	{
		Global, 
		Social
	}

	[DllImport("__Internal", EntryPoint="_milenor_user_get_avatar_image")]
	private static extern void _milenor_user_get_avatar_image (string avatarUrl, IntPtr onSuccessPrt, IntPtr onFailurePtr);

	[DllImport("__Internal", EntryPoint="_milenor_user_setCallbacks")]
	private static extern void _milenor_user_setCallbacks (GetAvatarSuccessInternalDelegate successCallback, GetAvatarErrorInternalDelegate errorCallback);

	/// <summary>
	/// Guards the one-time callback registration in GetAvatar and is never reset in this class.
	/// </summary>
	private static bool _IsInitialized = false;

	/// <summary>
	/// Kept in a static readonly field so that the delegate handed to native code stays referenced
	/// and is not garbage collected while native code can still call it.
	/// </summary>
	private static readonly GetAvatarSuccessInternalDelegate _onGetAvatarSuccess = OnGetAvatarSuccess;

	private static readonly GetAvatarErrorInternalDelegate _onGetAvatarError = OnGetAvatarError;

	private string m_accountId;

	private string m_nickName;

	private string m_avatarUrl;

	private string m_description;

	/// <summary>
	/// The constructors shown never fill this list, so it stays null unless the setter is used.
	/// </summary>
	private List<MilenorSocialNetworkProfile> m_socialNetworkProfiles;

	public MilenorUser()
	{
	}

	/// <summary>
	/// Reads four string keys; social network profiles are not taken from the data here.
	/// </summary>
	public MilenorUser(Milenor.JSONObjectHandler data)
	{
		AccountId = data["accountId"];
		NickName = data["nickName"];
		AvatarUrl = data["avatarUrl"];
		Description = data["description"];
	}

	/// <summary>
	/// Serializes the dictionary to JSON with MiniJSON and passes it to the JSONObjectHandler
	/// constructor, so both paths read the same four keys.
	/// </summary>
	public MilenorUser(Dictionary<string, object> data) : this(new Milenor.JSONObjectHandler(MiniJSON.Json.Serialize(data)))
	{
	}

	public string AccountId
	{
		set
		{
			m_accountId = value;
		}
	}

	public string NickName
	{
		set
		{
			m_nickName = value;
		}
	}

	public string AvatarUrl
	{
		set
		{
			m_avatarUrl = value;
		}
	}

	public string Description
	{
		set
		{
			m_description = value;
		}
	}

	/// <summary>
	/// Gets or sets a list of associated social network profiles.
	/// </summary>
	/// <value>The list of associated social networks</value>
	public List<MilenorSocialNetworkProfile> SocialNetworkProfiles
	{
		set
		{
			m_socialNetworkProfiles = value;
		}
	}

	public static void GetAvatar (string avatarUrl, GetAvatarSuccessDelegate onSuccess, GetAvatarErrorDelegate onError)
	{
		if (!_IsInitialized)
		{
			_milenor_user_setCallbacks(_onGetAvatarSuccess, _onGetAvatarError);
			_IsInitialized = true;
		}
		// Each request allocates two GCHandles, and they are freed only inside OnGetAvatarSuccess
		// or OnGetAvatarError.
		_milenor_user_get_avatar_image(avatarUrl, GCHandle.ToIntPtr(GCHandle.Alloc(onSuccess)), GCHandle.ToIntPtr(GCHandle.Alloc(onError)));
	}

	private static void _FreeGCHandleForPtr (IntPtr ptrToBeFreed)
	{
		GCHandle.FromIntPtr(ptrToBeFreed).Free();
	}

	[MonoPInvokeCallbackAttribute (typeof(GetAvatarSuccessInternalDelegate))]
	public static void OnGetAvatarSuccess (string path, int onSuccessPtr, int onErrorPtr)
	{
		// The target is read before the handles are freed, because a GCHandle cannot be
		// dereferenced after Free.
		var handler = (GetAvatarSuccessDelegate)GCHandle.FromIntPtr((IntPtr)onSuccessPtr).Target;
		_FreeGCHandleForPtr((IntPtr)onSuccessPtr);
		// Both handles of the request are freed here, so OnGetAvatarError must not also be called
		// for the same request.
		_FreeGCHandleForPtr((IntPtr)onErrorPtr);
		// A handle whose target is null yields a null handler, and in that case the path is
		// dropped.
		if (handler != null)
			handler(path);
	}

	[MonoPInvokeCallbackAttribute (typeof(GetAvatarErrorInternalDelegate))]
	public static void OnGetAvatarError (int errorcode, string message, int onSuccessPtr, int onErrorPtr)
	{
		// This mirrors the success path: it takes the error delegate from onErrorPtr, then frees
		// both handles before invoking it.
		var handler = (GetAvatarErrorDelegate)GCHandle.FromIntPtr((IntPtr)onErrorPtr).Target;
		_FreeGCHandleForPtr((IntPtr)onSuccessPtr);
		_FreeGCHandleForPtr((IntPtr)onErrorPtr);
		if (handler != null)
			handler(errorcode, message);
	}
}
