/*
 * Writes and reads string values in the client bucket of MilenorStorage and reports each outcome
 * as text in m_storageDebug. SetValue and GetValue return at once; their anonymous delegates run
 * later, when the storage layer calls back. Only a successful get updates m_storageGetValue.
 */
using UnityEngine;

public class StorageTutorial : TutorialView
{
    // ------------------------------------------------
    // *
    //*  Tutorial Fields
    //* 
    //* -------------------------------------------------
    protected string m_storageSetValue;
    protected string m_storageSetKey;
    protected string m_storageDebug;
    protected string m_storageGetValue;

    protected void SetValue(string key, string value)
    {
        // The key passed back to each delegate is ignored, so with two requests in flight the
        // debug text shows whichever answer arrived last.
        MilenorStorage.ClientBucket.Set(
            key,
            value,
            delegate(string keyCallback)
            {
                m_storageDebug = "Set ClientBucket data succeeded";
            },
            delegate (string keyCallback, MilenorStorage.Error errorCode, string localValue, string remoteValue) {
                // localValue and remoteValue are discarded; only the error code's enum name is
                // shown.
                m_storageDebug = "Set ClientBucket data error: " + errorCode.ToString();
            });
    }

    protected void GetValue(string key)
    {
        // Results reach the instance fields only through these closures, after the call has
        // already returned.
        MilenorStorage.ClientBucket.Get(
            key,
            delegate(string keyCallback, string value)
            {
                m_storageDebug = "Get ClientBucket data succeeded, value is: " + value;
                m_storageGetValue = value;
            },
            delegate(string keyCallback, MilenorStorage.Error errorCode) {
                // On failure, m_storageGetValue keeps whatever value it held before.
                m_storageDebug = "Get ClientBucked data error: " + errorCode.ToString();
            });
    }

    public override void DrawGUI()
    {
    }

    private void Awake()
    {
    }
}
