/// <summary>
/// The in-game HUD.
/// </summary>
public class ScreenGameHUD : MenuBase {

    public void FetchRequest()
    {
    }

    /// <summary>
    /// Shows or hides the HUD's elements, its child objects; nothing animates here.
    /// </summary>
    public void SetShowHUDElements(bool show, bool animate)
    {
        foreach (UnityEngine.Transform element in transform) {
            element.gameObject.SetActive(show);
        }
    }
}
