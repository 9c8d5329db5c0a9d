// Stand-in for 2D Toolkit (tk2d): the UI components the game names (types only here).
using UnityEngine;

/// <summary>
/// A tk2d UI item (button); the game receives it in its OnItemClicked/Down/Up/Release handlers.
/// </summary>
public class tk2dUIItem : MonoBehaviour
{
}

public class tk2dUIManager : MonoBehaviour
{
}

public class tk2dUIAudioManager : MonoBehaviour
{
}
