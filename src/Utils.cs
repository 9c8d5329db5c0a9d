/*
 * Static helpers for assertions and logging through Unity's Debug, plus setting a stage name on a
 * TextMesh.
 */
using UnityEngine;

public static class Utils {
    public static void Assert (bool cond) {
    }

    public static void Assert (bool cond, string message)
    { 
        // Logs an error rather than throwing, so the caller carries on after a failed assert.
        if (!cond)
            Debug.LogError(message);
    }
    public static void DebugLog(string message) {
        Debug.Log(message);
    }

    public static void DebugLogWarning(string message) {
        Debug.LogWarning(message);
    }

    public static void SetStageName(TextMesh mesh, TextMeshParameters meshParams, StageInfo info, string stageID)
    {
    }
}
