using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Texts by key from the English text table; a key without a text reads as itself.
/// </summary>
public static class Localization {

    private static Action<LocalizationReloaded> _reloadCallbacks;

    private static Dictionary<string, string> _texts;

    /// <summary>
    /// The English text table, Resources/Localization.json: key to text.
    /// </summary>
    private static Dictionary<string, string> Texts {
        get {
            if (_texts == null) {
                TextAsset table = Resources.Load<TextAsset>("Localization");
                _texts = table != null ? JsonConvert.DeserializeObject<Dictionary<string, string>>(table.text) : new Dictionary<string, string>();
            }
            return _texts;
        }
    }

    /// <summary>
    /// The text of the key, or the fallback when the table has none.
    /// </summary>
    internal static string Get(string key, string fallback)
    {
        string text;
        return key != null && Texts.TryGetValue(key, out text) ? text : fallback;
    }

    public static string Get(string key)
    {
        return Get(key, key ?? string.Empty);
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
        return Localization.Get(key, fallback);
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

    private PostProcessFormattedTextDelegate _onPostProcessFormattedText;

    /// <summary>
    /// Applied to the formatted text before it is shown; setting it shows the text again.
    /// </summary>
    public PostProcessFormattedTextDelegate onPostProcessFormattedText {
        set { _onPostProcessFormattedText = value; Apply(); }
    }

    void Start () {
        Apply();
    }

    /// <summary>
    /// Shows the localized text of requestedLocale on the TextMesh of this object.
    /// </summary>
    private void Apply () {
        string text = Localization.Get(requestedLocale);
        GetComponent<TextMesh>().text = _onPostProcessFormattedText != null ? _onPostProcessFormattedText(text) : text;
    }
}
