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

		static readonly GetCallbackDispatcher _onGetSuccess = OnGetSuccess;
		static readonly GetErrorCallbackDispatcher _onGetError = OnGetError;
		static readonly SetCallbackDispatcher _onSetSuccess = OnSetSuccess;
		static readonly SetErrorCallbackDispatcher _onSetError = OnSetError;
		static readonly GetByAccountIdCallbackDispatcher _onGetByAccountIdSuccess = OnGetByAccountIdSuccess;
		static readonly GetByAccountIdErrorCallbackDispatcher _onGetByAccountIdError = OnGetByAccountIdError;

		/// <summary>
		/// Initializes the storage backend.
		/// </summary>
		public static void Initialize()
		{
			if (_IsInitialized) return;
			_milenor_storage_setCallbacks(_onGetSuccess, _onGetError, _onSetSuccess, _onSetError, _onGetByAccountIdSuccess, _onGetByAccountIdError);
			_IsInitialized = true;
		}
		
		public static void CleanupNativeStorage()
		{
			_milenor_storage_destroy();
			_IsInitialized = false;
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
			Initialize();
			_milenor_storage_get(scope, key, GCHandle.ToIntPtr(GCHandle.Alloc(onSuccess)), GCHandle.ToIntPtr(GCHandle.Alloc(onError)));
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
			Initialize();
			_milenor_storage_set(scope, key, value, GCHandle.ToIntPtr(GCHandle.Alloc(onSuccess)), GCHandle.ToIntPtr(GCHandle.Alloc(onError)));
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
			Initialize();
			_milenor_storage_get_by_accountId(scope, String.Join(",", accountIds), key, GCHandle.ToIntPtr(GCHandle.Alloc(onSuccess)), GCHandle.ToIntPtr(GCHandle.Alloc(onError)));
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
			GCHandle.FromIntPtr(ptrToBeFreed).Free();
		}

		/// <summary>
		/// The handler behind handlerPtr, after both handles of the request are freed.
		/// </summary>
		private static T _TakeHandler<T>(int handlerPtr, int onSuccessPtr, int onErrorPtr) where T : class
		{
			T handler = GCHandle.FromIntPtr((IntPtr)handlerPtr).Target as T;
			_FreeGCHandleForPtr((IntPtr)onSuccessPtr);
			_FreeGCHandleForPtr((IntPtr)onErrorPtr);
			return handler;
		}
	
		/// <summary>
		/// Under AOT, native code can only call back into static methods marked with this
		/// attribute, so these handlers must stay static.
		/// </summary>
		[MonoPInvokeCallback(typeof(GetCallbackDispatcher))]
		public static void OnGetSuccess(string key, string value, int onSuccessPtr, int onErrorPtr)
		{
			_TakeHandler<MilenorStorage.GetSuccessHandler>(onSuccessPtr, onSuccessPtr, onErrorPtr)?.Invoke(key, value);
		}
	
		/// <summary>
		/// errorCode arrives as an int and has to be turned into MilenorStorage.Error before it
		/// reaches the caller's handler.
		/// </summary>
		[MonoPInvokeCallback(typeof(GetErrorCallbackDispatcher))]
		public static void OnGetError(string key, int errorCode, int onSuccessPtr, int onErrorPtr)
		{
			_TakeHandler<MilenorStorage.GetErrorHandler>(onErrorPtr, onSuccessPtr, onErrorPtr)?.Invoke(key, (MilenorStorage.Error)errorCode);
		}
	
		[MonoPInvokeCallback(typeof(SetCallbackDispatcher))]
		public static void OnSetSuccess(string key, int onSuccessPtr, int onErrorPtr)
		{
			_TakeHandler<MilenorStorage.SetSuccessHandler>(onSuccessPtr, onSuccessPtr, onErrorPtr)?.Invoke(key);
		}
	
		/// <summary>
		/// Carries both the local and the remote value through to SetErrorHandler unchanged.
		/// </summary>
		[MonoPInvokeCallback(typeof(SetErrorCallbackDispatcher))]
		public static void OnSetError(string key, int errorCode, string localValue, string remoteValue, int onSuccessPtr, int onErrorPtr)
		{
			_TakeHandler<MilenorStorage.SetErrorHandler>(onErrorPtr, onSuccessPtr, onErrorPtr)?.Invoke(key, (MilenorStorage.Error)errorCode, localValue, remoteValue);
		}
	
		/// <summary>
		/// Account data arrives as one string and has to become the dictionary that
		/// GetByAccountIdHandler expects.
		/// </summary>
		[MonoPInvokeCallback(typeof(GetByAccountIdCallbackDispatcher))]
		public static void OnGetByAccountIdSuccess(string key, string accountData, int onSuccessPtr, int onErrorPtr)
		{
			_TakeHandler<MilenorStorage.GetByAccountIdHandler>(onSuccessPtr, onSuccessPtr, onErrorPtr)?.Invoke(key, Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.Dictionary<string, string>>(accountData));
		}
	
		[MonoPInvokeCallback(typeof(GetByAccountIdErrorCallbackDispatcher))]
		public static void OnGetByAccountIdError(string key, int errorCode, int onSuccessPtr, int onErrorPtr)
		{
			_TakeHandler<MilenorStorage.GetByAccountIdErrorHandler>(onErrorPtr, onSuccessPtr, onErrorPtr)?.Invoke(key, (MilenorStorage.Error)errorCode);
		}
	}
}
