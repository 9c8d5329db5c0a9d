/// <summary>
/// Empty message that Settings.Update dispatches every frame while its signal is set.
/// </summary>
public class SettingsChanged
{
	public SettingsChanged() {}
}
