/// <summary>
/// The in-game HUD.
/// </summary>
public class ScreenGameHUD : MenuBase {

    public void FetchRequest()
    {
    }

    public void SetShowHUDElements(bool show, bool animate)
    {
    }
}
