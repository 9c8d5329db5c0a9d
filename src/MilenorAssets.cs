using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;


using Milenor;

public class MilenorAssets : MonoBehaviour {
	public struct AssetInfo {
		public string Name;
		public string Hash;
		public string CdnURL;
		public string Os;
		public string DistributionChannel;
		public string ClientVersion;
		public uint Size;
	}
	
	/// <summary>
	/// Callback for OnSuccess to download one or more assets successfully
	/// </summary>
	/// <param name="fileList">Dictionary of assets downloaded, the key is the asset file name, and the value is the local file path of the downloaded asset file. For example, asset.txt > /var/mobile/Containers/Data/Application/99F3E2A2-4C8B-4E87-A73A-FEA8BE57A5AB/Library/Caches/Assets/asset.txt</param>
	public delegate void LoadSuccessHandler(Dictionary<string, string> fileList);
	
	/// <summary>
	/// Callback for OnError to download one or more assets unsuccessfully
	/// </summary>
	/// <param name="files">File list to download</param>
	/// <param name="errorCode">Error code</param>
	public delegate void LoadErrorHandler(string[] files, int errorCode);
	
	/// <summary>
	/// Callback for OnProgress to track the progress of downloading one or more assets
	/// </summary>
	/// <param name="downloaded">Dictionary of assets downloaded, the key is the asset file name, and the value is the local file path of the downloaded asset file</param>
	/// <param name="loading">Array of asset file names that are currently being downloaded</param>
	/// <param name="totalToDownload">Total bytes of the assets to be downloaded from the CDN</param>
	/// <param name="nowDownloaded">Total bytes of the assets that have been downloaded from the CDN</param>
	public delegate void LoadProgressHandler(Dictionary<string, string> downloaded, string[] loading, double totalToDownload, double nowDownloaded);		
	public delegate void LoadMetadataSuccessHandler(Dictionary<string, AssetInfo> assetInfos);
	public delegate void LoadMetadataErrorHandler(string[] files, int errorCode);
	
	#if UNITY_IOS && !UNITY_EDITOR
	
	private static bool _IsInitialized = false;
	
	private delegate void UnmanagedLoadSuccessHandler(string AssetsData, int onSuccessPtr, int onErrorPtr, int onProgressPtr);
	private delegate void UnmanagedLoadErrorHandler(string AssetsErrorData, int status, int onSuccessPtr, int onErrorPtr, int onProgressPtr);
	private delegate void UnmanagedProgressHandler(string AssetsProgressData, string loading, double totalToDownload, double nowDownloaded, int onProgressPtr);
	private delegate void UnmanagedLoadMetadataSuccessHandler(string MetadataJson, int onSuccessPtr, int onErrorPtr);
	
	private delegate void UnmanagedLoadMetadataErrorHandler(string MetadataErrorData, int status, int onSuccessPtr, int onErrorPtr);
	
	// MARK: Native functions
	[DllImport("__Internal")]
	private static extern void _milenor_assets_initialize();
	[DllImport("__Internal")]
	private static extern void _milenor_assets_destroy();
	[DllImport("__Internal")]
	private static extern void _milenor_assets_load(IntPtr onSuccess, IntPtr onError, IntPtr onProgress, string filelist);
	[DllImport("__Internal")]
	private static extern void _milenor_assets_loadMetadata(IntPtr onSuccess, IntPtr onError, string filelist);
	[DllImport("__Internal")]
	private static extern void _milenor_assets_load_all_metadata(IntPtr onSuccess, IntPtr onError);
	[DllImport("__Internal")]
	private static extern string _milenor_assets_get(string assetName);
	[DllImport("__Internal")]
	private static extern string _milenor_assets_getChecksum(string assetName);
	[DllImport("__Internal")]
	private static extern void _milenor_assets_setCallbacks(
		UnmanagedLoadSuccessHandler successCallback,
		UnmanagedLoadErrorHandler errorCallback,
		UnmanagedProgressHandler progressCallback,
		UnmanagedLoadMetadataSuccessHandler loadMetadataSuccessCallback,
		UnmanagedLoadMetadataErrorHandler loadMetadataErrorCallback);
	
	#endif
	
	void Awake () {
		DontDestroyOnLoad (transform.gameObject);
	}
	
	private void OnApplicationQuit() {
		#if UNITY_IOS && !UNITY_EDITOR
		Milenor.Debug.Log ("MilenorAssets - destroy - called");
		_milenor_assets_destroy();
		#else
        Milenor.Debug.LogWarning ("MilenorAssets - destroy - not supported on platform");
		#endif
	}
	
	public static void Initialize() {
		#if UNITY_IOS && !UNITY_EDITOR
		Milenor.Debug.Log ("MilenorAssets - initialize called");
		if (!_IsInitialized) {
			_milenor_assets_initialize();
			_milenor_assets_setCallbacks(OnAssetsLoadSuccess, OnAssetsError, OnAssetsProgress, OnAssetsMetadataCallback, OnAssetsMetadataErrorCallback);
			_IsInitialized = true;
		}
		#else
        Milenor.Debug.LogWarning ("MilenorAssets - initialize - not supported on platform");
		#endif
	}
	
	public static void Load(string[] files, LoadSuccessHandler onSuccess, LoadErrorHandler onError, LoadProgressHandler onProgress){
		#if UNITY_IOS && !UNITY_EDITOR
		Milenor.Debug.Log ("MilenorAssets - load called");
		
		_milenor_assets_load((IntPtr)GCHandle.Alloc(onSuccess), (IntPtr)GCHandle.Alloc(onError), (IntPtr)GCHandle.Alloc(onProgress), SkyUtil.arrayToJson(files));
		#else
		Milenor.Debug.LogWarning ("MilenorAssets - load - not supported on platform");
		#endif
	}
	
	public static void LoadMetadata(string[] files, LoadMetadataSuccessHandler onSuccess, LoadMetadataErrorHandler onError){
		#if UNITY_IOS && !UNITY_EDITOR
		Milenor.Debug.Log ("MilenorAssets - LoadMetadata called");
		
		_milenor_assets_loadMetadata((IntPtr)GCHandle.Alloc(onSuccess), (IntPtr)GCHandle.Alloc(onError), SkyUtil.arrayToJson(files));
		#else
		Milenor.Debug.LogWarning ("MilenorAssets - LoadMetadata - not supported on platform");
		#endif
	}
	
	public static void LoadMetadata(LoadMetadataSuccessHandler onSuccess, LoadMetadataErrorHandler onError){
		#if UNITY_IOS && !UNITY_EDITOR
		Milenor.Debug.Log ("MilenorAssets - LoadAllMetadata called");			
		
		_milenor_assets_load_all_metadata((IntPtr)GCHandle.Alloc(onSuccess), (IntPtr)GCHandle.Alloc(onError));

		#else
		Milenor.Debug.LogWarning ("MilenorAssets - LoadAllMetadata - not supported on platform");
		#endif
	}
	
	#if UNITY_IOS && !UNITY_EDITOR
	
	private static void _FreeGCHandleForPtr(IntPtr ptrToBeFreed){
		if (ptrToBeFreed != IntPtr.Zero) {
			GCHandle handle = (GCHandle) ptrToBeFreed;
			handle.Free ();
		}
	}
	
	[MonoPInvokeCallback(typeof(UnmanagedLoadSuccessHandler))]
	public static void OnAssetsLoadSuccess(string AssetsData, int onSuccessPtr, int onErrorPtr, int onProgressPtr)
	{
		if (onSuccessPtr != 0) {
			GCHandle onSuccessHandle = (GCHandle)(IntPtr)onSuccessPtr;
			if (onSuccessHandle.Target != null) {
				Milenor.Debug.Log ("MilenorAssets - OnAssetsLoadSuccess - called, serialized data: " + AssetsData + ", err: " + onErrorPtr + ", load: " + onProgressPtr);
				((LoadSuccessHandler) onSuccessHandle.Target)(SkyUtil.jsonToDictionary (AssetsData));
			}
		}

		_FreeGCHandleForPtr ((IntPtr)onSuccessPtr);
		_FreeGCHandleForPtr ((IntPtr)onErrorPtr);
		_FreeGCHandleForPtr ((IntPtr)onProgressPtr);

	}
	
	[MonoPInvokeCallback(typeof(UnmanagedLoadErrorHandler))]
	public static void OnAssetsError(string AssetsErrorData, int status, int onSuccessPtr, int onErrorPtr, int onProgressPtr)
	{
		Milenor.Debug.Log ("MilenorAssets - OnAssetsError - called");
		
		if (onErrorPtr != 0) {
			GCHandle onErrorHandle = (GCHandle)(IntPtr)onErrorPtr;
			if (onErrorHandle.Target != null) {
				((LoadErrorHandler) onErrorHandle.Target)(SkyUtil.jsonToArray (AssetsErrorData), status);
			}
		}

		_FreeGCHandleForPtr ((IntPtr)onSuccessPtr);
		_FreeGCHandleForPtr ((IntPtr)onErrorPtr);
		_FreeGCHandleForPtr ((IntPtr)onProgressPtr);
	}
	
	[MonoPInvokeCallback(typeof(UnmanagedProgressHandler))]
	public static void OnAssetsProgress(string AssetsProgressData, string loading, double totalToDownload, double nowDownloaded, int onProgressPtr)
	{
		if (onProgressPtr != 0) {
			GCHandle onProgressHandle = (GCHandle)(IntPtr)onProgressPtr;
			if (onProgressHandle.Target != null) {
				((LoadProgressHandler) onProgressHandle.Target)(SkyUtil.jsonToDictionary (AssetsProgressData), SkyUtil.jsonToArray (loading), totalToDownload, nowDownloaded);
			}
		}
	}
	
	[MonoPInvokeCallback(typeof(UnmanagedLoadMetadataSuccessHandler))]
	public static void OnAssetsMetadataCallback(string MetadataJson, int onSuccessPtr, int onErrorPtr)
	{
		Milenor.Debug.Log ("MilenorAssets - OnAssetsMetadataCallback - called");
		
		if (onSuccessPtr != 0) {
			GCHandle onSuccessHandle = (GCHandle)(IntPtr)onSuccessPtr;
			if (onSuccessHandle.Target != null) {
				var localdata = new Milenor.JSONObjectHandler(MetadataJson);
				
				Dictionary<string, AssetInfo> newDictionary = new Dictionary<string, AssetInfo>();
				foreach (var key in localdata.Keys) {
					var info = new AssetInfo();
					info.Name = (string) localdata[key] ["name"];
					info.Hash = (string) localdata[key] ["hash"];
					info.CdnURL = (string) localdata[key] ["cdnUrl"];
					info.Os = (string) localdata[key] ["os"];
					info.DistributionChannel = (string) localdata[key] ["distributionChannel"];
					info.ClientVersion = (string) localdata[key] ["clientVersion"];
					info.Size = uint.Parse(localdata[key] ["size"]);
					
					newDictionary[key] = info;
				}
				
				((LoadMetadataSuccessHandler) onSuccessHandle.Target)(newDictionary);
			}
		}

		_FreeGCHandleForPtr ((IntPtr)onSuccessPtr);
		_FreeGCHandleForPtr ((IntPtr)onErrorPtr);
	}
	
	[MonoPInvokeCallback(typeof(UnmanagedLoadMetadataErrorHandler))]
	public static void OnAssetsMetadataErrorCallback(string MetadataErrorData, int status, int onSuccessPtr, int onErrorPtr)
	{
		Milenor.Debug.Log ("MilenorAssets - OnAssetsMetadataErrorCallback - called");
		
		if (onErrorPtr != 0) {
			GCHandle onErrorHandle = (GCHandle)(IntPtr)onErrorPtr;
			if (onErrorHandle.Target != null) {
				((LoadMetadataErrorHandler) onErrorHandle.Target)(SkyUtil.jsonToArray (MetadataErrorData), status);
			}
		}

		_FreeGCHandleForPtr ((IntPtr)onSuccessPtr);
		_FreeGCHandleForPtr ((IntPtr)onErrorPtr);
	}
	
	#endif
}
