using UnityEngine;

#region
#endregion
public class AppTrack : TutorialView
{
	/// <summary>
	/// Assigned in the Inspector; it is null when nothing is set there.
	/// </summary>
	public GUISkin MyGUISkin;
	#region
	//internal variables for UI placement and design
	private string _logMessages;

	//Awake is called before the game starts, so this might be the place to configure some settings
	private void Awake()
	{
	}

	//OnDestroy is called when the game is exited or exiting play mode in editor
	private void OnDestroy()
	{
	}

	//Only method we are overriding from the super class (TutorialView), this is where we call the sdk if we click the button
	public override void DrawGUI()
	{
	}

	private void SendToTracker()
	{
	}

	private void LogMessage(string message = "")
	{
	}
	#endregion
}
