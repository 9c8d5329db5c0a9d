using UnityEngine;
using System;
using System.Runtime.InteropServices;
using AOT;

namespace Milenor
{
	/// <summary>
	/// This class connects the unity created .Net bindings to the native bindings. 
	/// </summary>
	public class StorageImpl
	{
		/// <summary>
		/// Passed by value to the native calls, so these members map to 0, 1 and 2 in declaration
		/// order and the native side must use the same numbering.
		/// </summary>
		public enum Scope
		{
			UserWideScope, 			// Scope global to the user
			ClientWideScope, 		// Scope global to the game
			DistributionChannelWideScope // Scope global to the distribution channel
		}

		/// <summary>
		/// "__Internal" binds to symbols linked into the application binary itself rather than to a
		/// separate library.
		/// </summary>
		[DllImport("__Internal", EntryPoint="_milenor_storage_get")]
		static extern void _milenor_storage_get(Scope scope, string key, IntPtr onSuccessDelegatePtr, IntPtr onErrorDelegatePtr);
	
		/// <summary>
		/// accountIDs is one string here, while the public Get takes an array, so the ids have to
		/// be packed into a single string before this call.
		/// </summary>
		[DllImport("__Internal", EntryPoint="_milenor_storage_get_by_accountId")]
		static extern void _milenor_storage_get_by_accountId(Scope scope, string accountIDs, string key, IntPtr onSuccessDelegatePtr, IntPtr onErrorDelegatePtr);

		[DllImport("__Internal", EntryPoint="_milenor_storage_set")]
		static extern void _milenor_storage_set(Scope scope, string key, string value, IntPtr onSuccessDelegatePtr, IntPtr onErrorDelegatePtr);
	
		/// <summary>
		/// Native code keeps these six dispatchers and calls them for every result, so they must
		/// stay reachable for as long as native calls can arrive.
		/// </summary>
		[DllImport("__Internal", EntryPoint="_milenor_storage_setCallbacks")]
		static extern void _milenor_storage_setCallbacks(GetCallbackDispatcher getCallbackDispatcher, GetErrorCallbackDispatcher errorCallbackDispatcher, SetCallbackDispatcher successSetCallback, SetErrorCallbackDispatcher errorSetCallback, GetByAccountIdCallbackDispatcher successGetByAccountIdCallback, GetByAccountIdErrorCallbackDispatcher errorGetByAccountIdCallback);
	
		[DllImport("__Internal", EntryPoint="_milenor_storage_destroy")]
		static extern void _milenor_storage_destroy();
		
		static bool _IsInitialized = false;

		/// <summary>
		/// Initializes the storage backend.
		/// </summary>
		public static void Initialize()
		{

		}
		
		public static void CleanupNativeStorage()
		{
	
		}
		
		/// <summary>
		/// Fetches an identified value from the storage backend.
		/// </summary>
		/// <param name="key">
		/// The user-defined key for the data.
		/// </param>
		/// <param name="onSuccess">
		/// Success callback.
		/// </param>
		/// <param name="onError">
		/// Failure callback.
		/// </param>
		public static void Get(Scope scope, string key, MilenorStorage.GetSuccessHandler onSuccess, MilenorStorage.GetErrorHandler onError)
		{
	
		}
		
		/// <summary>
		/// Stores an identified value to the storage backend.
		/// </summary>
		/// <param name="key">
		/// The user-defined key for the value.
		/// </param>
		/// <param name="value">
		/// The user-defined value.
		/// </param>
		/// <param name="onSuccess">
		/// Success callback.
		/// </param>
		/// <param name="onError">
		/// Failure callback.
		/// </param>
		public static void Set(Scope scope, string key, string value, MilenorStorage.SetSuccessHandler onSuccess, MilenorStorage.SetErrorHandler onError)
		{
		
		}
		
		/// <summary>
		/// Fetches an identified collection of values from the storage backend.
		/// </summary>
		/// <param name="key">
		/// The user-defined key for the data.
		/// </param>
		/// <param name="onSuccess">
		/// Success callback.
		/// </param>
		/// <param name="onError">
		/// Failure callback.
		/// </param>
		public static void Get(Scope scope, string[] accountIds, string key, MilenorStorage.GetByAccountIdHandler onSuccess, MilenorStorage.GetByAccountIdErrorHandler onError)
		{
	
		}
	
		//------------------------------
	
		/// <summary>
		/// Delegate type used in the native call to relay the MilenorStorage.GetByAccountIdHandler callback success result.
		/// </summary>
		private delegate void GetByAccountIdCallbackDispatcher(string key, string value, int onSuccessPtr, int onErrorPtr);
	
		/// <summary>
		/// Delegate type used in the native call to relay the MilenorStorage.GetByAccountIdErrorHandler callback error result.
		/// </summary>
		private delegate void GetByAccountIdErrorCallbackDispatcher(string key, int errorCode, int onSuccessPtr, int onErrorPtr);
	
		/// <summary>
		/// Delegate type used in the native call to relay the MilenorStorage.GetSuccessHandler callback success result.
		/// </summary>
		private delegate void GetCallbackDispatcher(string key, string value, int onSuccessPtr, int onErrorPtr);
	
		/// <summary>
		/// Delegate type used in the native call to relay the MilenorStorage.GetErrorHandler callback error result.
		/// </summary>
		private delegate void GetErrorCallbackDispatcher(string key, int errorCode, int onSuccessPtr, int onErrorPtr);
	
		/// <summary>
		/// Delegate type used in the native call to relay the MilenorStorage.SetSuccessHandler callback success result.
		/// </summary>
		private delegate void SetCallbackDispatcher(string key, int onSuccessPtr, int onErrorPtr);
	
		/// <summary>
		/// Delegate type used in the native call to relay the MilenorStorage.SetErrorHandler callback error result.
		/// </summary>
		private delegate void SetErrorCallbackDispatcher(string key, int errorCode, string localValue, string remoteValue, int onSuccessPtr, int onErrorPtr);
	
		//--------------------------
	
		private static void _FreeGCHandleForPtr(IntPtr ptrToBeFreed)
		{
		
		}
	
		/// <summary>
		/// Under AOT, native code can only call back into static methods marked with this
		/// attribute, so these handlers must stay static.
		/// </summary>
		[MonoPInvokeCallback(typeof(GetCallbackDispatcher))]
		public static void OnGetSuccess(string key, string value, int onSuccessPtr, int onErrorPtr)
		{
	
		}
	
		/// <summary>
		/// errorCode arrives as an int and has to be turned into MilenorStorage.Error before it
		/// reaches the caller's handler.
		/// </summary>
		[MonoPInvokeCallback(typeof(GetErrorCallbackDispatcher))]
		public static void OnGetError(string key, int errorCode, int onSuccessPtr, int onErrorPtr)
		{

		}
	
		[MonoPInvokeCallback(typeof(SetCallbackDispatcher))]
		public static void OnSetSuccess(string key, int onSuccessPtr, int onErrorPtr)
		{

		}
	
		/// <summary>
		/// Carries both the local and the remote value through to SetErrorHandler unchanged.
		/// </summary>
		[MonoPInvokeCallback(typeof(SetErrorCallbackDispatcher))]
		public static void OnSetError(string key, int errorCode, string localValue, string remoteValue, int onSuccessPtr, int onErrorPtr)
		{

		}
	
		/// <summary>
		/// Account data arrives as one string and has to become the dictionary that
		/// GetByAccountIdHandler expects.
		/// </summary>
		[MonoPInvokeCallback(typeof(GetByAccountIdCallbackDispatcher))]
		public static void OnGetByAccountIdSuccess(string key, string accountData, int onSuccessPtr, int onErrorPtr)
		{

		}
	
		[MonoPInvokeCallback(typeof(GetByAccountIdErrorCallbackDispatcher))]
		public static void OnGetByAccountIdError(string key, int errorCode, int onSuccessPtr, int onErrorPtr)
		{

		}
	}
}
