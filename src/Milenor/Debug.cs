/*
 * Checks a shared static mode before passing each message on to Unity's logger. AllMessages passes
 * everything. ErrorsAndWarningsOnly, the default, drops plain Log calls. NoMessages drops
 * everything. A change to CurrentDebugMode applies to every caller from its next call.
 */
namespace Milenor {
	public class Debug {
		public enum DebugMode {
			ErrorsAndWarningsOnly,
			AllMessages,
			NoMessages
		}

		public static DebugMode CurrentDebugMode = DebugMode.ErrorsAndWarningsOnly;

		public static void Log(object message) {
			// Plain messages need the most permissive mode, so the default mode drops them.
			if (CurrentDebugMode == DebugMode.AllMessages) {
				UnityEngine.Debug.Log(message);
			}
		}

		public static void Log(object message, UnityEngine.Object context) {
			if (CurrentDebugMode == DebugMode.AllMessages) {
				UnityEngine.Debug.Log(message, context);
			}
		}

		public static void LogError(object message) {
			// Errors and warnings pass in both AllMessages and ErrorsAndWarningsOnly.
			if (CurrentDebugMode != DebugMode.NoMessages) {
				UnityEngine.Debug.LogError(message);
			}
		}

		public static void LogError(object message, UnityEngine.Object context) {
			if (CurrentDebugMode != DebugMode.NoMessages) {
				UnityEngine.Debug.LogError(message, context);
			}
		}

		public static void LogWarning(object message) {
			if (CurrentDebugMode != DebugMode.NoMessages) {
				UnityEngine.Debug.LogWarning(message);
			}
		}

		public static void LogWarning(object message, UnityEngine.Object context) {
			if (CurrentDebugMode != DebugMode.NoMessages) {
				UnityEngine.Debug.LogWarning(message, context);
			}
		}
	}
}
