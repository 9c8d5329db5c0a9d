using UnityEngine;

//! [identity - login and logout]

public class User : TutorialView
{
	// ------------------------------------------------
	// *
	//*  Access Tokens - required to gain access to different client and user buckets.
	//* 
	//* -------------------------------------------------
	//user credentials object.
	private string m_userInfo;
	MilenorIdentity.Credentials m_userCredentials;
	private string m_status;
	protected bool identityInitialized;

	private void UpdateUserProfileInformation()
	{
	}

	public override void DrawGUI()
	{
	}

	// Called as soon as the game starts, perform any initializations here.
	private void Awake()
	{
	}

	/// <summary>
	/// Unity calls this when the component is destroyed, so login handlers registered in Awake
	/// should be removed here.
	/// </summary>
	private void OnDestroy()
	{
	}
		
	/// <summary>
	/// Callback delegates, invoked when the login completes (with or without success), also updates the user information associated with your game.
	/// </summary>
	private void OnMilenorLogin()
	{
	}

	private void OnMilenorLoginCanceled()
	{
	}

	private void OnMilenorLoginError(MilenorIdentity.ErrorCode errorCode, string message)
	{
	}

	/// <summary>
	/// Show runs each time this view is selected, so anything it refreshes stays current on every
	/// visit.
	/// </summary>
	public override void Show()
	{
	}
}

//! [the end of identity - login and logout]
