/*
 * MenuVisible keeps the given menu state privately; UpdateLevelSelectionScreen is an empty
 * message.
 */
using UnityEngine;
using RENROREX.Signals;

public class MenuVisible
{
    private UIController.MenuState _state;

    public MenuVisible(UIController.MenuState state)
    {
        _state = state;
    }
}


public class UpdateLevelSelectionScreen
{
    public UpdateLevelSelectionScreen() {}
}
