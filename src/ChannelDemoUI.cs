using UnityEngine;

public class ChannelDemoUI : TutorialView
{
	/// <summary>
	/// Assigned in the Inspector; it is null when nothing is set there.
	/// </summary>
	public GUISkin MyGUISkin;

	#region
	private string _logMessages;

	//Awake is called before the game starts, so this might be the place to configure some settings
	private void Awake()
	{
	}

	//OnDestroy is called when the game is exited or exiting play mode in editor
	private void OnDestroy()
	{
	}

	private void OnChannelShown()
	{
	}

	private void OnChannelClosed()
	{
	}

	/// <summary>
	/// Gets no detail, so only the fact that loading failed can be reported.
	/// </summary>
	private void OnChannelLoadingError()
	{
	}

	private void LogMessage(string message = "")
	{
	}

	public override void DrawGUI()
	{
	
	}

	#endregion
}
