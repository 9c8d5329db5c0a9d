/*
 * A TutorialView for leaderboards whose result handlers are all static, so they cannot touch
 * instance fields such as _loginStatus. One handler takes a single MilenorLeaderboardScore, three
 * take a list of scores, the submit handler takes nothing, and one handler takes the error.
 */
using UnityEngine;
using System.Collections.Generic;

public class LeaderboardTutorial : TutorialView
{
	protected string _loginStatus;

	public override void DrawGUI()
	{
	
	}

	private void Awake()
	{
	}
		
	#region Success handlers
		
	public static void onFetchScoreSuccess(MilenorLeaderboardScore score)
	{
	}
		
	public static void onFetchScoresSuccess(List<MilenorLeaderboardScore> scores)
	{
	}
		
	public static void onMatchmakeSuccess(List<MilenorLeaderboardScore> scores)
	{
	}
		
	public static void onQueryScoresSuccess(List<MilenorLeaderboardScore> scores)
	{
	}
    

	public static void onSubmitScoreSuccess()
	{
		// The submit was successful, we need not do anything
	}

	#endregion
	
	#region error Methods
	
	/// <summary>
	/// Receives only a MilenorLeaderboard.Error, with no request or score attached.
	/// </summary>
	public static void onAnyError(MilenorLeaderboard.Error error)
	{
	}

	#endregion		
}
