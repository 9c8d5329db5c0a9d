using UnityEngine;

/// <summary>
/// Plays sound effects.
/// </summary>
public static class SoundEffects {

    private static AudioSource _source;

    /// <summary>
    /// Plays the clip on one shared AudioSource, made on the first call.
    /// </summary>
    public static void PlayOneShot(AudioClip clip)
    {
        if (_source == null) {
            _source = new GameObject("SoundEffects").AddComponent<AudioSource>();
        }
        _source.PlayOneShot(clip);
    }
}

/// <summary>
/// Named game sounds.
/// </summary>
public static class GameSound {

    public const string MenuStarAwarded = "MenuStarAwarded";
    public const int MenuPosition = 0;

    public static void Play(string sound, int position, Vector3 worldPosition)
    {
    }
}
