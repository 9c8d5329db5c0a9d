using System;
using UnityEngine;

/// <summary>
/// Base of the menu screens that UIController shows and hides.
/// </summary>
public class MenuBase : MonoBehaviour {

    /// <summary>
    /// Screen size the menu's layout was made for.
    /// </summary>
    protected Vector2 _wantedScreenSize;

    public virtual void Awake()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void ShowMenu()
    {
        gameObject.SetActive(true);
    }

    public virtual void HideMenu()
    {
        gameObject.SetActive(false);
    }

    public void UpdateDecorations(DynamicDecoration.UpdateSettings settings)
    {
    }
}

public class MenuButtons {
}

/// <summary>
/// Menu decoration that follows the dynamic layout.
/// </summary>
public class DynamicDecoration : MonoBehaviour {

    /// <summary>
    /// Called by GameRoot.UpdateDynamicLayout with the new settings.
    /// </summary>
    public static Action<UpdateSettings> _updateDynamicSettings;

    public class UpdateSettings {
        public bool _layoutUp;
        public bool _randomPositionAndRotation;
    }
}
