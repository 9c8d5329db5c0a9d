using System;
using UnityEngine;

/// <summary>
/// Texts by key. No language table is loaded, so a key reads as itself.
/// </summary>
public static class Localization {

    private static Action<LocalizationReloaded> _reloadCallbacks;

    public static string Get(string key)
    {
        return key ?? string.Empty;
    }

    public static void AddOnLocalizationReloadCallback(Action<LocalizationReloaded> callback)
    {
        _reloadCallbacks += callback;
    }

    public static void RemoveOnLocalizationReloadCallback(Action<LocalizationReloaded> callback)
    {
        _reloadCallbacks -= callback;
    }
}

/// <summary>
/// Texts by key with a fallback. No language table is loaded, so the fallback is the text.
/// </summary>
public class LocaleManager {

    private static LocaleManager _instance;

    public static LocaleManager Instance {
        get {
            if (_instance == null) {
                _instance = new LocaleManager();
            }
            return _instance;
        }
    }

    public string GetLocalText(string key, string fallback)
    {
        return fallback;
    }
}

public static class LanguageHelper {

    /// <summary>
    /// True when the game runs in Turkish.
    /// </summary>
    public static bool isTurkish;
}

/// <summary>
/// Shows the localized text of requestedLocale on a TextMesh.
/// </summary>
public class TextMeshLocale : MonoBehaviour {

    public delegate string PostProcessFormattedTextDelegate(string text);

    public string requestedLocale;

    /// <summary>
    /// Applied to the formatted text before it is shown.
    /// </summary>
    public PostProcessFormattedTextDelegate onPostProcessFormattedText;
}
