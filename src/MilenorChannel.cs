using System;
using System.Runtime.InteropServices;
using UnityEngine;


using Milenor;

public class MilenorChannel : MonoBehaviour
{

	public delegate void EventHandler();
	public delegate void ContentEventHandler(int numOfNewItems);
	
	protected static readonly string _toggleButtonAudioClipId = "milenor_toogle_button_audio_toon_word";
	protected static readonly string _swipeAudioClipId= "milenor_swipe_audio_toon_word";
	protected static readonly string _toonsTransitionAudioClipId= "milenor_toons_transition_audio";
	protected static readonly string _sfxResourcesPath = null;
	
	protected static AudioSource _audioPlayer;
	protected static string _clientId;
	
	protected delegate void PlayAudioDelegate(string audioClipId);
	
	public static event EventHandler Shown;
	
	public static event EventHandler LoadingError;
	
	public static event EventHandler Closed;
	
	public static event ContentEventHandler NewContentAvailable;

	public static int NewContentAvailableCount { get; private set; }
	
	[StructLayout(LayoutKind.Sequential)]
	private struct MilenorChannelParams
	{
		private int screenWidth;
		private int screenHeight;
		private string channelId;
		private string videoId;
		private string groupId;
		private string clientId;
		
		public int ScreenWidth { set{ screenWidth = value; } }
		public int ScreenHeight { set{ screenHeight = value; } }
		public string ChannelId { set{ channelId = value; } }
		public string VideoId { set{ videoId = value; } }
		public string GroupId { set{ groupId = value; } }
		public string ClientId { set{ clientId = value; } }
	}
	
	#if UNITY_IOS && !UNITY_EDITOR
	
	// MARK: Native functions
	[DllImport("__Internal")]
	private static extern void _milenor_channel_openView(ref MilenorChannelParams milenorChannelParams);
	
	[DllImport("__Internal")]
	private static extern void _milenor_channel_destroy();
	
	[DllImport("__Internal")]
	private static extern void _milenor_channel_closeView();
	
	[DllImport("__Internal")]
	private static extern void _milenor_channel_navigateBack();
	
	[DllImport("__Internal")]
	private static extern void _milenor_channel_setCallbacks(
		PlayAudioDelegate playAudioCallback,
		EventHandler shownCallback,
		EventHandler closedCallback,
		EventHandler loadingErrorCallback,
		ContentEventHandler newContentCallback);
	
	[DllImport("__Internal")]
	private static extern bool _milenor_channel_isChannelViewOpened();

	[DllImport("__Internal")]
	private static extern void _milenor_channel_loadChannelFromUrl(string url, ref MilenorChannelParams milenorChannelParams);

	#endif
	
	public void Awake()
	{
        #if UNITY_IOS && !UNITY_EDITOR
		Milenor.Debug.Log ("MilenorChannel - initialize");
		_milenor_channel_setCallbacks(PlayAudioClip, 
		                              OnShown, 
		                              OnClosed, 
		                              OnLoadingError, 
		                              OnNewContentAvailable);
		#endif
	}
	
	public void OnApplicationQuit()
	{
		#if UNITY_IOS && !UNITY_EDITOR
		Milenor.Debug.Log ("MilenorChannel - destroy - called");
		_milenor_channel_destroy();
		#else
		Milenor.Debug.LogWarning ("MilenorChannel - destroy - not supported on platform");		
		#endif
	}

	public void Update()
	{
	}

	/// <summary>
	/// Opens the channel view with the groupId being empty by default
	/// </summary>
	public static void OpenChannelView(string groupId = "")
	{
		OpenChannelViewByChannelId(null, groupId);
	}
	
	public static void OpenChannelViewByChannelId(string channelId, string groupId = "")
	{		
		#if UNITY_IOS && !UNITY_EDITOR
		var milenorChannelParams = new MilenorChannelParams()
		{
			ScreenWidth = SkyUtil.GetScreenWidth(),
			ScreenHeight = SkyUtil.GetScreenHeight(),
			ChannelId = channelId,
			GroupId = groupId
		};
		
		_milenor_channel_openView(ref milenorChannelParams);
		#else
		Milenor.Debug.LogWarning ("MilenorChannel - openView - not supported on platform");		
		#endif
	}

	/// <summary>
	/// Plays a video by channelId and videoId.
	/// </summary>
	/// <param name="channelId">The id of the channel the video belongs to</param>
	/// <param name="videoId">Id of a specific video</param>
	public static void PlayVideoById(string channelId, string videoId, string groupId = "")
	{
		#if UNITY_IOS && !UNITY_EDITOR
		var milenorChannelParams = new MilenorChannelParams()
		{
			ScreenWidth = SkyUtil.GetScreenWidth(),
			ScreenHeight = SkyUtil.GetScreenHeight(),
			ChannelId = channelId,
			VideoId = videoId,
			GroupId = groupId
		};
		
		_milenor_channel_openView(ref milenorChannelParams);
		#else
		Milenor.Debug.LogWarning ("MilenorChannel - openView - not supported on platform");		
		#endif
	}
	
	private static void openChannelViewWithParams(MilenorChannelParams parameters)
	{
		#if UNITY_IOS && !UNITY_EDITOR
		_milenor_channel_openView(ref parameters);
		#else
		Milenor.Debug.LogWarning ("MilenorChannel - openViewWithParams - not supported on platform");		
		#endif
	}

	public static void LoadChannelViewWithUrl(string url)
	{

		#if UNITY_IOS && !UNITY_EDITOR
		var milenorChannelParams = new MilenorChannelParams()
		{
			ScreenWidth = SkyUtil.GetScreenWidth(),
			ScreenHeight = SkyUtil.GetScreenHeight(),
		};
		
		_milenor_channel_loadChannelFromUrl(url, ref milenorChannelParams);
		#else
		Milenor.Debug.LogWarning ("MilenorChannel - LoadChannelViewWithUrl - not supported on platform");		
		#endif
	}
	
	public static void CloseChannelView()
	{
		#if UNITY_IOS && !UNITY_EDITOR
		Milenor.Debug.Log ("MilenorChannel - closeChannelView called");
		_milenor_channel_closeView ();
		#else
		Milenor.Debug.LogWarning ("MilenorChannel - closeView - not supported on platform");		
		#endif
	}
	
	[MonoPInvokeCallback(typeof(PlayAudioDelegate))]
	protected static void PlayAudioClip(string audioClipId){
		Milenor.Debug.Log("MilenorChannel - MilenorChannelPlayAudioClip - audioClipId=" + audioClipId);
		AudioClip audioClip = (AudioClip)Resources.Load(_sfxResourcesPath + "/" + audioClipId);
		
		Milenor.Debug.Log("MilenorChannel - MilenorChannelPlayAudioClip - resource=" + audioClip);
		
		_audioPlayer.PlayOneShot(audioClip);
	}
	
	
	[MonoPInvokeCallback(typeof(EventHandler))]
	protected static void OnShown()
	{
		Milenor.Debug.Log ("MilenorChannel - OnShown");
		
		if (Shown != null) {
			Shown();
		}
	}
	
	[MonoPInvokeCallback(typeof(EventHandler))]
	protected static void OnClosed()
	{
		Milenor.Debug.Log ("MilenorChannel - OnClosed");
		
		if (Closed != null) {
			Closed();
		}
	}
	
	[MonoPInvokeCallback(typeof(EventHandler))]
	protected static void OnLoadingError()
	{
		Milenor.Debug.Log ("MilenorChannel - OnLoadingError");
		
		if (LoadingError != null) {
			LoadingError();
		}
	}
	
	[MonoPInvokeCallback(typeof(ContentEventHandler))]
	protected static void OnNewContentAvailable(int numOfNewItems)
	{
		NewContentAvailableCount = numOfNewItems;
		Milenor.Debug.Log ("MilenorChannel - OnNewContentAvailable - count=" + numOfNewItems);
		
		if (NewContentAvailable != null) {
			NewContentAvailable(numOfNewItems);
		}
	}
}
