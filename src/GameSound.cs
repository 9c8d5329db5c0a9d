using UnityEngine;

/// <summary>
/// Plays sound effects.
/// </summary>
public static class G {

    public static void PlayOneShot(AudioClip clip)
    {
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
