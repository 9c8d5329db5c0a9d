using System.Collections.Generic;
using System.Runtime.InteropServices;


using Milenor;

public class MilenorAnalytics
{
	#if UNITY_IOS && !UNITY_EDITOR
	// MARK: Native functions
	[DllImport("__Internal")]
	private static extern void _milenor_analytics_logEvent(string eventName);
	[DllImport("__Internal")]
	private static extern void _milenor_analytics_logEventWithParameters(string eventName, string dictionary2string);
	#endif

	// Analytics follows billing start-up: the handlers join MilenorPayment's initialize events.
	public static void AddHandlerInitialize(System.Action<string> handler) {
		MilenorPayment.ProcessInitializeSuccess += handler;
	}

	public static void AddHandlerInitializeProgress(System.Action<MilenorPayment.Purchase> handler) {
		MilenorPayment.ProcessInitializeProgress += handler;
	}

	public static void AddHandlerInitializeError(System.Action<MilenorPayment.ErrorStatus, string> handler) {
		MilenorPayment.ProcessInitializeError += handler;
	}

	public static void Log(string eventName) {
		Milenor.Debug.Log("MilenorAnalytics - Log - eventName=" + eventName);

		#if UNITY_IOS && !UNITY_EDITOR
		_milenor_analytics_logEvent(eventName);
		#endif
	}

	public static void Log(string eventName, Dictionary<string, string> parameters) {
		var valueBuilder = eventName;
		foreach(KeyValuePair<string, string> kvp in parameters) {
			valueBuilder = valueBuilder + ",\"" + kvp.Key + "\"=\"" + kvp.Value + "\"";
		}

		Milenor.Debug.Log("MilenorAnalytics - Log - value=" + valueBuilder);

		#if UNITY_IOS && !UNITY_EDITOR
		_milenor_analytics_logEventWithParameters(eventName, Json.Serialize(parameters));
		#endif
	}
}
