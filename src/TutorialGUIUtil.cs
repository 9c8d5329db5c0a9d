using UnityEngine;

//! [Milenor API sample use]

// Because of different screen size and resolution, we simple draw semi-relative to the screen height or width, in
// this case, I am drawing things relative to the half of the screen width and half of the height. Similar with the
// buttons, I am drawing an equal amount of buttons to fit the half of the screen width
public class TutorialGUIUtil
{
    //offsets, sizes, and gaps
    private int topOrigin;
    private int leftOrigin;
    /// <summary>
    /// The cursor positions are floats while the origins are ints, so they need converting when
    /// they are combined.
    /// </summary>
    private float currentX;
    private float currentY;

    //GUIStyles for various controls
    GUIStyle wrappedStyle;
    GUIStyle buttonStyle;
    GUIStyle textfieldStyle;
    GUIStyle labelStyle;

    /// <summary>
    /// Each public setter pairs with one of the m_ fields below, which hold the values used for
    /// placement.
    /// </summary>
    public int buttonHeight
    {
        set { }
    }
    public int buttonWidth
    {
        set { }
    }
    public int buttonGapY
    {
        set { }
    }
    public int buttonGapX
    {
        set { }
    }
    
    // placement calculates
    int m_buttonHeight;
    int m_buttonWidth;
    int m_buttonGapY;
    int m_buttonGapX;

    public void Reset()
    {
    }

    public void Label(int widthPercentage, string contents)
    {
    }

    /// <summary>
    /// Rect is in IMGUI coordinates, measured in pixels from the top-left corner of the screen.
    /// </summary>
    public void Label(Rect rect, string contents)
    {
    }
}

//! [the end of Milenor API sample use]
