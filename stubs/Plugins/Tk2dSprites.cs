// Stand-in for 2D Toolkit (tk2d): the sprite and sprite-animator components the game uses.
// They hold their state (colour, current frame) and render nothing.
using UnityEngine;

/// <summary>
/// A tk2d sprite: holds its tint colour (white until set).
/// </summary>
public class tk2dBaseSprite : MonoBehaviour
{
    private Color _color = Color.white;

    public Color color
    {
        get { return _color; }
        set { _color = value; }
    }
}

public class tk2dSprite : tk2dBaseSprite
{
}

/// <summary>
/// An animation clip of a tk2d sprite animator (type only here).
/// </summary>
public class tk2dSpriteAnimationClip
{
}

/// <summary>
/// Drives the sprite on its GameObject; SetFrame records the frame shown.
/// </summary>
public class tk2dSpriteAnimator : MonoBehaviour
{
    private tk2dBaseSprite _sprite;

    /// <summary>
    /// The frame last set through SetFrame (0 until then).
    /// </summary>
    public int CurrentFrame { get; private set; }

    /// <summary>
    /// The sprite this animator drives: the one on its GameObject. An animator always drives
    /// a sprite, so one is added when the object has none.
    /// </summary>
    public tk2dBaseSprite Sprite
    {
        get
        {
            if (_sprite == null)
            {
                _sprite = GetComponent<tk2dBaseSprite>();
                if (_sprite == null)
                {
                    _sprite = gameObject.AddComponent<tk2dSprite>();
                }
            }
            return _sprite;
        }
    }

    public void SetFrame(int currFrame)
    {
        CurrentFrame = currFrame;
    }
}

public class tk2dUISpriteAnimator : tk2dSpriteAnimator
{
}
