using UnityEngine;
using System.Collections.Generic;
using AOT;
using System.Runtime.CompilerServices;
using Milenor;

/// <summary>
/// Interface to the Milenor storage API. A client will use this API to obtain information from the right
/// user and client context.
/// </summary>
public class MilenorStorage : MonoBehaviour
{
	/// <summary>
	/// This class allows to store information in the client bucket, that is associated with your game.
	/// </summary>
	public class ClientBucket
	{
		public static void Get(string key, MilenorStorage.GetSuccessHandler onSuccess, MilenorStorage.GetErrorHandler onError)
		{
			StorageImpl.Get(StorageImpl.Scope.ClientWideScope, key, onSuccess, onError);
		}
		
		/// <summary>
		/// Reads one key for several accounts in one request; the success handler receives a
		/// dictionary from account to value.
		/// </summary>
		public static void Get(string[] accountIds, string key, MilenorStorage.GetByAccountIdHandler onSuccess, MilenorStorage.GetByAccountIdErrorHandler onError)
		{
			StorageImpl.Get(StorageImpl.Scope.ClientWideScope, accountIds, key, onSuccess, onError);
		}
		
		public static void Set(string key, string value, MilenorStorage.SetSuccessHandler onSuccess, MilenorStorage.SetErrorHandler onError)
		{
			StorageImpl.Set(StorageImpl.Scope.ClientWideScope, key, value, onSuccess, onError);
		}
	}

	/// <summary>
	/// This class allows accessing the user storage that is attached to the current user.
	/// </summary>
	public class UserBucket
	{
		public static void Get(string key, MilenorStorage.GetSuccessHandler onSuccess, MilenorStorage.GetErrorHandler onError)
		{
			StorageImpl.Get(StorageImpl.Scope.UserWideScope, key, onSuccess, onError);
		}
		
		public static void Get(string[] accountIds, string key, MilenorStorage.GetByAccountIdHandler onSuccess, MilenorStorage.GetByAccountIdErrorHandler onError)
		{
			StorageImpl.Get(StorageImpl.Scope.UserWideScope, accountIds, key, onSuccess, onError);
		}
		
		public static void Set(string key, string value, MilenorStorage.SetSuccessHandler onSuccess, MilenorStorage.SetErrorHandler onError)
		{
			StorageImpl.Set(StorageImpl.Scope.UserWideScope, key, value, onSuccess, onError);
		}
	}
	
	/// <summary>
	/// This class allows accessing the distribution channel storage that is attached to the current client distribution channel.
	/// </summary>
	public class DistributionChannelBucket
	{
		public static void Get(string key, MilenorStorage.GetSuccessHandler onSuccess, MilenorStorage.GetErrorHandler onError)
		{
			StorageImpl.Get(StorageImpl.Scope.DistributionChannelWideScope, key, onSuccess, onError);
		}
		
		public static void Get(string[] accountIds, string key, MilenorStorage.GetByAccountIdHandler onSuccess, MilenorStorage.GetByAccountIdErrorHandler onError)
		{
			StorageImpl.Get(StorageImpl.Scope.DistributionChannelWideScope, accountIds, key, onSuccess, onError);
		}
		
		public static void Set(string key, string value, MilenorStorage.SetSuccessHandler onSuccess, MilenorStorage.SetErrorHandler onError)
		{
			StorageImpl.Set(StorageImpl.Scope.DistributionChannelWideScope, key, value, onSuccess, onError);
		}
	}
	
	/// <summary>
	/// Error codes reach the managed side as ints, and member order fixes each number, starting
	/// with NoError at zero, so reordering changes their meaning.
	/// </summary>
	public enum Error
	{
		NoError, 
		MalformedRequestError, 
		NoSuchKeyError, 
		ConflictError, 
		ServiceNotAvailableError, 
		NetworkingError
	}
	
	/// <summary>
	/// Every handler gets the key back, so one handler can serve several requests and still tell
	/// them apart.
	/// </summary>
	public delegate void GetByAccountIdErrorHandler(string key, MilenorStorage.Error errorCode);

	public delegate void GetByAccountIdHandler(string key, Dictionary<string, string> accountToValueDictionary);

	public delegate void GetErrorHandler(string key, MilenorStorage.Error errorCode);

	public delegate void GetSuccessHandler(string key, string value);

	/// <summary>
	/// Returns both the local value that was sent and the remote value, so a caller can compare
	/// them, for example after a ConflictError.
	/// </summary>
	public delegate void SetErrorHandler(string key, MilenorStorage.Error errorCode, string localValue, string remoteValue);

	public delegate void SetSuccessHandler(string key);

	public MilenorStorage()
	{
	}

	/// <summary>
	/// Called when the main scene is opened.
	/// </summary>
	private void Awake()
	{
		StorageImpl.Initialize();
	}

	/// <summary>
	/// Called before any OnDestroy methods. This is always only called when closing an application.
	/// </summary>
	private void OnApplicationQuit()
	{
		StorageImpl.CleanupNativeStorage();
	}
}
