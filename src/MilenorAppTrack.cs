using System.Runtime.InteropServices;
using UnityEngine;


using Milenor;

public class MilenorAppTrack : MonoBehaviour {
	protected static bool m_isAvailable = false;		

	#if UNITY_IOS && !UNITY_EDITOR
	// MARK: Native functions
	[DllImport("__Internal")]
	private static extern void _milenor_apptrack_destroy();
	
	[DllImport("__Internal")]
	private static extern void _milenor_apptrack_initialize(string appleId, string clientId, string urlScheme);
	
	[DllImport("__Internal")]
	private static extern void _milenor_apptrack_launch();
	
	[DllImport("__Internal")]
	private static extern void _milenor_apptrack_signup();
	
	[DllImport("__Internal")]
	private static extern void _milenor_apptrack_tutorialpassed(int tutorial);
	
	[DllImport("__Internal")]
	private static extern void _milenor_apptrack_playerprogress(int level);
	
	[DllImport("__Internal")]
	private static extern void _milenor_apptrack_freeformat(string eventName);
	
	[DllImport("__Internal")]
	private static extern void _milenor_apptrack_setisupgrade(bool isUpgrade);
	
	[DllImport("__Internal")]
	private static extern void _milenor_apptrack_sale(string amount);
	
	[DllImport("__Internal")]
	private static extern void _milenor_apptrack_enabledebug();
	#endif
	
	/*
	 * Automatically destroy AppTrack SDK on quit
	 */
	private void OnApplicationQuit() {
		#if (UNITY_IOS && !UNITY_EDITOR)
		Milenor.Debug.Log ("MilenorAppTrack - destroy - called");
		_milenor_apptrack_destroy();
		#else
		Milenor.Debug.LogWarning ("MilenorAppTrack - destroy - not supported on platform");
		#endif
	}

	public static void SetParamsAndInitialise(string appleId, string clientId, string urlScheme) {
		#if UNITY_IOS && !UNITY_EDITOR
		Milenor.Debug.Log ("MilenorAppTrack - Initializing CalytikAppTrackSDK with params: " + appleId + ", " + clientId + ", " + urlScheme);
		_milenor_apptrack_initialize(appleId, clientId, urlScheme);
		#else
		Milenor.Debug.LogWarning ("MilenorAppTrack - Initializing CalytikAppTrackSDK with params: " + appleId + ", " + clientId + ", " + urlScheme + " - not supported on platform");
		#endif
	}
	
	public static void Launch() {
		#if UNITY_IOS && !UNITY_EDITOR
		Milenor.Debug.Log ("MilenorAppTrack - launch called");
		_milenor_apptrack_launch();
		#else
		Milenor.Debug.LogWarning ("MilenorAppTrack - launch not supported on platform");
		#endif
	}
	
	public static void Signup() {
		#if UNITY_IOS && !UNITY_EDITOR
		Milenor.Debug.Log ("MilenorAppTrack - signup called");
		_milenor_apptrack_signup();
		#else
		Milenor.Debug.LogWarning ("MilenorAppTrack - signup not supported on platform");
		#endif
	}

	public static void TutorialPassed(int tutorial=0) {
		#if UNITY_IOS && !UNITY_EDITOR
		Milenor.Debug.Log ("MilenorAppTrack - tutorialpassed called");
		_milenor_apptrack_tutorialpassed(tutorial);
		#else
		Milenor.Debug.LogWarning ("MilenorAppTrack - tutorialpassed not supported on platform");
		#endif
	}

	public static void PlayerProgress(int level) {
		#if UNITY_IOS && !UNITY_EDITOR
		Milenor.Debug.Log ("MilenorAppTrack - playerprogress called");
		_milenor_apptrack_playerprogress(level);
		#else
		Milenor.Debug.LogWarning ("MilenorAppTrack - playerprogress not supported on platform");
		#endif
	}

	public static void FreeFormat(string eventName) {
		#if UNITY_IOS && !UNITY_EDITOR
		Milenor.Debug.Log ("MilenorAppTrack - freeformat called");
		_milenor_apptrack_freeformat(eventName);
		#else
		Milenor.Debug.LogWarning ("MilenorAppTrack - freeformat not supported on platform");
		#endif
	}

	public static void SetIsUpgrade(bool isUpgrade) {
		#if UNITY_IOS && !UNITY_EDITOR
		Milenor.Debug.Log ("MilenorAppTrack - setisupgrade called");
		_milenor_apptrack_setisupgrade(isUpgrade);
		#else
		Milenor.Debug.LogWarning ("MilenorAppTrack - setisupgrade not supported on platform");
		#endif
	}

	public static void Sale(string amount) {
		#if UNITY_IOS && !UNITY_EDITOR
		Milenor.Debug.Log ("MilenorAppTrack - sale called");
		_milenor_apptrack_sale(amount);
		#else
		Milenor.Debug.LogWarning ("MilenorAppTrack - sale not supported on platform");
		#endif
	}

	public static void EnableDebug() {
		#if UNITY_IOS && !UNITY_EDITOR
		Milenor.Debug.Log ("MilenorAppTrack - enabledebug called");
		_milenor_apptrack_enabledebug();
		#else
		Milenor.Debug.LogWarning ("MilenorAppTrack - enabledebug not supported on platform");
		#endif
	}
}
