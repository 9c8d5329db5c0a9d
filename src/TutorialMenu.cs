/*
 * A MonoBehaviour menu that holds the list of TutorialView objects, the view currently shown, the
 * current identity user type and a TutorialGUIUtil. It has methods to find the views, draw the
 * selection list and back button, and enable one view. CurrentUserType and Util are write-only
 * properties.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialMenu : MonoBehaviour
{
    public GUIStyle headerStyle;
    public GUIStyle centeredStyle;
    private List<TutorialView> m_tutorials;
    private TutorialView m_currentView;
    private MilenorIdentity.UserType m_currentUserType;
    private TutorialGUIUtil m_util;

    public MilenorIdentity.UserType CurrentUserType
    {
        set { }
    }

    /// <summary>
    /// Private and write-only, so only this class can assign it, and nothing can read it through
    /// this property.
    /// </summary>
    private TutorialGUIUtil Util
    {
        set { }
    }

    private void Start()
    {
    }

   private void OnDestroy()
   {
   }

    private void DrawTutorialSelection()
    {
    }
    private void DrawBackButton()
    {
    }
    void OnGUI()
    {
    }
    private void FindTutorialViews()
    {
    }

    void Awake()
    {
    }
 
    private void EnableView(TutorialView view)
    {
    }
}
