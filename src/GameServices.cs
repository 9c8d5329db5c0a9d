/// <summary>
/// Install and ads tracking.
/// </summary>
public class GameTracking {

    private static GameTracking _instance;

    public static GameTracking Instance()
    {
        if (_instance == null) {
            _instance = new GameTracking();
        }
        return _instance;
    }

    /// <summary>
    /// No install tracking runs here, so no install was tracked from its first start.
    /// </summary>
    public bool IsTrackedFromFirstInstall()
    {
        return false;
    }

    public void SendNewAdsStatus(string[] networks)
    {
        MilenorAnalytics.Log("AdsStatus", new System.Collections.Generic.Dictionary<string, string> { { "networks", string.Join(",", networks) } });
    }

    /// <summary>
    /// Logs the soft update to this version on the analytics path.
    /// </summary>
    public void SendSoftUpdate(int version)
    {
        MilenorAnalytics.Log("SoftUpdate_" + version);
    }
}

/// <summary>
/// A custom analytics event.
/// </summary>
public class GACustomEvent {

    private string _eventName;
    private string _category;
    private string _key;
    private int _value;

    public GACustomEvent(string eventName, string category, string key, int value, object extra)
    {
        _eventName = eventName;
        _category = category;
        _key = key;
        _value = value;
    }

    /// <summary>
    /// Logs the event on the analytics path.
    /// </summary>
    public void Log()
    {
        MilenorAnalytics.Log(_eventName, new System.Collections.Generic.Dictionary<string, string> {
            { "category", _category }, { "key", _key }, { "value", _value.ToString() } });
    }
}

/// <summary>
/// Sends analytics events.
/// </summary>
public static class EventManager {

    /// <summary>
    /// Every event goes at once, whatever immediately says.
    /// </summary>
    public static void Send(GACustomEvent customEvent, bool immediately)
    {
        customEvent.Log();
    }
}

/// <summary>
/// Loads achievements and social data from the platform's social service.
/// </summary>
public static class DefaultSocial {

    public static void LoadAchievements()
    {
    }

    public static void LoadSocial()
    {
    }
}

public static class DebugSettings {

    /// <summary>
    /// Enables the debug-only actions, such as StageManager.DebugUnlockAllStages: on in a
    /// development build.
    /// </summary>
    public static bool Mode { get { return UnityEngine.Debug.isDebugBuild; } }
}
