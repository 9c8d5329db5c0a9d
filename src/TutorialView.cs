using UnityEngine;

/*
 * A tutorial view is a MonoBehaviour that helps the tutorial menu provide menu options for different Milenor API
 * The tutorial menu will first display list of tutorials.  After selecting tutorial, the Show() method will be
 * called (when active).  At this point, you can do any operation necessary to show the GUI.  The DrawGUI() method
 * should contain all the GUI designing of the tutorial, since it will be called when the tutorial is active.
 */
public class TutorialView : MonoBehaviour
{
    private string m_tutorialName;
    private TutorialGUIUtil m_util;
    public string TutorialName
    {
        set { }
    }
    public TutorialGUIUtil Util
    {
        set { }
    }
    public virtual void DrawGUI()
    {
    }

    /// <summary>
    /// The base versions do nothing, so an override that skips calling base loses nothing.
    /// </summary>
    public virtual void Show()
    {
    }

    public virtual void OnHide()
    {
    }
}
