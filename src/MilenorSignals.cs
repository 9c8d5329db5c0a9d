/*
 * Declares the message types sent over the game's signals for world unlocks, leaderboard fetches,
 * social friends, notifications, reward videos, app rating, config loading and ads, plus the
 * component that starts the Milenor login. Most messages are empty, so the type alone identifies
 * the event, while a few carry values through read-only properties. MilenorInitialization
 * initializes MilenorIdentity in the first Awake across all instances, registers its login
 * handlers, requests an automatic login and records success in a static flag. ScreenShop reads
 * that flag when it starts to decide whether to request billing.
 */
using System;
using UnityEngine;

/*******************************
 * 		WORLD UNLOCK
 *******************************/

public class WorldUnlocked
{
    /// <summary>
    /// Both values are fixed at construction and exposed through private setters, so a receiver
    /// cannot change them.
    /// </summary>
    public WorldUnlocked(int world, int coinCost)
    {
        World = world;
        Cost = coinCost;
    }

    public int World { get; private set; }
    public int Cost { get; private set; }
}

/*******************************
 * 		LEADERBOARDS
 *******************************/
public class LeaderboardFetchStart
{
    /// <summary>
    /// Carries the stage id and board type of the leaderboard being requested; the success message
    /// below carries the same pair so a receiver can match a result to its request.
    /// </summary>
    public LeaderboardFetchStart(string stage, Leaderboards.BoardType type)
    {
        StageId = stage;
        Type = type;
    }

    public string StageId { get; private set; }
    public Leaderboards.BoardType Type { get; private set; }
}

public class LeaderboardFetchSuccess
{
    public LeaderboardFetchSuccess(string stage, Leaderboards.BoardType type)
    {
        StageId = stage;
        Type = type;
    }

    public string StageId { get; private set; }
    public Leaderboards.BoardType Type { get; private set; }
}

public class FlightInstructorActivate
{
    public FlightInstructorActivate() {}
}

public class LeaderboardFetchFailed
{
    public LeaderboardFetchFailed() {}
}

public class SocialFriendsConnected
{
    public SocialFriendsConnected() {}
}

public class SocialFriendsRefreshed
{
    public SocialFriendsRefreshed() {}
}


public class SocialFriendsDisconnected
{
    public SocialFriendsDisconnected() {}
}

/***********************
 * 		Notifications
 ***********************/
public class NotificationCreated
{
    /// <summary>
    /// Holds the notification that was created so listeners can inspect it.
    /// </summary>
    public NotificationCreated(LocalNotification notif)
    {
        Notification = notif;
    }

    public LocalNotification Notification { private set; get; }
}

/***********************
 * 		Ads
 ***********************/
public class StartWatchingRewardVideo
{
    public StartWatchingRewardVideo() { }
}

public class RewardVideoCancelled
{
    public RewardVideoCancelled() { }
}

public class RewardVideoCompleted
{
    public RewardVideoCompleted() { }
}

public class RewardVideoClicked
{
	public RewardVideoClicked() { }
}

public class RewardVideoEnded
{
	public RewardVideoEnded() { }
}

/***********************
 * 		EXTRA
 ***********************/
public class GameConfigLoaded
{
    public GameConfigLoaded()
    {
    }
}
public class AppratingAccepted
{
	public AppratingAccepted() {}
}

public class AppratingRemindLater
{
	public AppratingRemindLater() {}
}

public class AppratingDeclined
{
	public AppratingDeclined() {}
}

public class MilenorInterstitialHidden
{
	public MilenorInterstitialHidden() {}
}

public class MilenorBannerClicked
{
	public MilenorBannerClicked() {}
}




/*******************************
 * 			MILENOR
 *******************************/
public class MilenorInitialization : MonoBehaviour {

	/// <summary>
	/// Set to true by onLoginSuccess and read by ScreenShop.InitializeShop; nothing in this class
	/// sets it back to false.
	/// </summary>
	public static bool LoginSuccess;
	
    /// <summary>
    /// Static, so it is shared by every instance and lets only the first Awake run the Milenor
    /// setup.
    /// </summary>
    private static bool initialized;
    
    private void onLoginSuccess()
	{
		LoginSuccess = true;
		
		if(Debug.isDebugBuild)
        	Debug.Log("Login is done: ");
    }
    
    /// <summary>
    /// A login error is only logged in debug builds; LoginSuccess stays as it was.
    /// </summary>
    private void onLoginError( MilenorIdentity.ErrorCode errorCode, string errorMessage )
	{
		if(Debug.isDebugBuild)
        	Debug.Log( "Login is error: " + errorCode + ": " + errorMessage );
    }

	void Awake () {
		// A second instance, or a scene reload, returns here without initializing or logging in
		// again.
		if (initialized)
			return;
		initialized = true;

		MilenorIdentity.Initialize();
		// The success and error handlers are added before Login is requested, so a login result
		// has somewhere to go.
		MilenorIdentity.AddHandlerLoginSuccess(onLoginSuccess);
		MilenorIdentity.AddHandlerLoginError(onLoginError);
		MilenorIdentity.Login(MilenorIdentity.LoginMethod.AutomaticLoginMethod);
    }
}
