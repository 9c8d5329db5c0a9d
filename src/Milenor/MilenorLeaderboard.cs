using System;
using UnityEngine;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using Milenor;

/// <summary>
/// Class representing a LeaderboardCentral leaderboard score
/// </summary>
public class MilenorLeaderboardScore
{
	public uint Rank { internal set { m_rank = value; } get { return m_rank; } }
	internal MilenorGameScore Score { set { m_score = value; } }
	private uint m_rank;
	private MilenorGameScore m_score;

	internal MilenorLeaderboardScore()
	{
	}
}

public class MilenorLeaderboard : MonoBehaviour
{
	public delegate void ErrorHandler(Error errorCode);
	public delegate void SubmitScoreSuccessHandler();
	public delegate void MatchmakeSuccessHandler(List<MilenorLeaderboardScore> scores);
	public delegate void FetchScoreSuccessHandler(MilenorLeaderboardScore score);
	public delegate void FetchScoresSuccessHandler(List<MilenorLeaderboardScore> scores);
	public delegate void QueryScoresSuccessHandler(List<MilenorLeaderboardScore> scores);

	public enum Error
	{
		NoError = 0,
		NoSuchLevelError,
		MalformedRequestError,
		ServiceNotAvailableError,
		NetworkError
	}

	public static void SubmitScore(MilenorGameScore score, SubmitScoreSuccessHandler onSuccess, ErrorHandler onError)
	{
		MilenorLeaderboardImpl.SubmitScore(score, onSuccess, onError);
	}

	/// <summary>
	/// The function submits the specified collection of scores belonging to the current player for the specified Leaderboards to LeaderboardCentral.
	/// </summary>
	public static void SubmitScores(List<MilenorGameScore> scores, SubmitScoreSuccessHandler onSuccess, ErrorHandler onError)
	{
		MilenorLeaderboardImpl.SubmitScores(scores, onSuccess, onError);
	}

	public static void Matchmake(string leaderboardId, string level, int offset, uint limit, MatchmakeSuccessHandler onSuccess, ErrorHandler onError)
	{
		MilenorLeaderboardImpl.Matchmake(leaderboardId, level, offset, limit, onSuccess, onError);
	}
	
	public static void FetchScore(string leaderboardId, string level, FetchScoreSuccessHandler onSuccess, ErrorHandler onError)
	{
		MilenorLeaderboardImpl.FetchScore(leaderboardId, level, onSuccess, onError);
	}

	/// <summary>
	/// The function fetches the current Leaderboard score for the specified level, for the specified players.
	/// </summary>
	public static void FetchScores(string[] accountIds, string leaderboardId, string level, FetchScoresSuccessHandler onSuccess, ErrorHandler onError)
	{
		MilenorLeaderboardImpl.FetchScores(accountIds, leaderboardId, level, onSuccess, onError);
	}

	public static void QueryScores(MilenorLeaderboardQueryParam param, QueryScoresSuccessHandler onSuccess, ErrorHandler onError)
	{
		MilenorLeaderboardImpl.QueryScores(param, onSuccess, onError);
	}

	void Awake()
	{
		MilenorLeaderboardImpl.Initialize();
	}

    void OnApplicationQuit()
    {
        MilenorLeaderboardImpl.Cleanup();
    }

}


namespace Milenor
{
	internal class MilenorLeaderboardImpl
	{
		static bool _IsInitialized = false;

		private delegate void ErrorHandler(MilenorLeaderboard.Error errorCode, IntPtr onSuccessPtr, IntPtr onErrorPtr);
		private delegate void FetchScoreSuccessHandler(string leaderboardScoreAsJson, IntPtr onSuccessPtr, IntPtr onErrorPtr);
		private delegate void FetchScoresSuccessHandler(string leaderboardScoresAsJson, IntPtr onSuccessPtr, IntPtr onErrorPtr);
		private delegate void MatchmakeSuccessHandler(string leaderboardScoresAsJson, IntPtr onSuccessPtr, IntPtr onErrorPtr);
		private delegate void QueryScoresSuccessHandler(string leaderboardScoresAsJson, IntPtr onSuccessPtr, IntPtr onErrorPtr);
		private delegate void SubmitScoreSuccessHandler(IntPtr onSuccessPtr, IntPtr onErrorPtr);

		// C# -> Native function declarations
		[DllImport ("__Internal", EntryPoint="_milenor_leaderboard_initalize")]
		static extern void _milenor_leaderboard_initalize();

		[DllImport ("__Internal", EntryPoint="_milenor_leaderboard_destroy")]
		static extern void _milenor_leaderboard_destroy();

		[DllImport ("__Internal", EntryPoint="_milenor_leaderboard_submit_score")]
		static extern long _milenor_leaderboard_submit_score(string scoreJson, IntPtr onSuccess, IntPtr onError);

		[DllImport ("__Internal", EntryPoint="_milenor_leaderboard_submit_scores")]
		static extern long _milenor_leaderboard_submit_scores(string scoresJson, IntPtr onSuccess, IntPtr onError);

		[DllImport ("__Internal", EntryPoint="_milenor_leaderboard_matchmake")]
		static extern long _milenor_leaderboard_matchmake(string leaderboardId, string level, int offset, uint limit, IntPtr onSuccess, IntPtr onError);

		[DllImport ("__Internal", EntryPoint="_milenor_leaderboard_fetch_score")]
		static extern long _milenor_leaderboard_fetch_score(string leaderboardId, string level, IntPtr onSuccess, IntPtr onError);

		[DllImport ("__Internal", EntryPoint="_milenor_leaderboard_fetch_scores")]
		static extern long _milenor_leaderboard_fetch_scores(string accountIds, string leaderboardId, string level, IntPtr onSuccess, IntPtr onError);

		[DllImport ("__Internal", EntryPoint="_milenor_leaderboard_query_scores")]
		static extern long _milenor_leaderboard_query_scores(ref MilenorLeaderboardQueryParam param, IntPtr onSuccess, IntPtr onError);

		[DllImport ("__Internal", EntryPoint="_milenor_leaderboard_set_callbacks")]
		static extern void _milenor_leaderboard_set_callbacks(SubmitScoreSuccessHandler submitScoreSuccessHandler,
		                                                      MatchmakeSuccessHandler matchmakeSuccessHandler,
		                                                      FetchScoreSuccessHandler fetchScoreSuccessHandler,
		                                                      FetchScoresSuccessHandler fetchScoresSuccessHandler,
		                                                      QueryScoresSuccessHandler queryScoresSuccessHandler,
		                                                      ErrorHandler errorHandler);


		public static void Initialize()
		{
			#if UNITY_IPHONE && !UNITY_EDITOR
			if(_IsInitialized) return;
			
			_milenor_leaderboard_initalize();
			
			_milenor_leaderboard_set_callbacks(OnSubmitScoreSuccess, OnMatchmakeSuccess, OnFetchScoreSuccess, OnFetchScoresSuccess, OnQueryScoresSuccess, OnError);
			
			_IsInitialized = true;
			#endif
		}

	   public static void Cleanup()
	   {
			#if UNITY_IPHONE && !UNITY_EDITOR
			 _milenor_leaderboard_destroy();
			#endif
	   }

		public static void SubmitScore(MilenorGameScore score, MilenorLeaderboard.SubmitScoreSuccessHandler onSuccess, MilenorLeaderboard.ErrorHandler onError)
		{
			#if UNITY_IPHONE && !UNITY_EDITOR
			string scoreAsJson = MiniJSON.Json.Serialize(score.JSONFromGameScore());
			
			IntPtr onSuccessPtr = GCHandle.ToIntPtr(GCHandle.Alloc(onSuccess));
			IntPtr onErrorPtr = GCHandle.ToIntPtr(GCHandle.Alloc(onError));
			
			_milenor_leaderboard_submit_score(scoreAsJson, onSuccessPtr, onErrorPtr);
			#endif
		}

		public static void SubmitScores(List<MilenorGameScore> scores, MilenorLeaderboard.SubmitScoreSuccessHandler onSuccess, MilenorLeaderboard.ErrorHandler onError)
		{
			#if UNITY_IPHONE && !UNITY_EDITOR
			var scoresAsJson = MiniJSON.Json.Serialize(scores.ConvertAll(score => score.JSONFromGameScore()));
			
			IntPtr onSuccessPtr = GCHandle.ToIntPtr(GCHandle.Alloc(onSuccess));
			IntPtr onErrorPtr = GCHandle.ToIntPtr(GCHandle.Alloc(onError));
			
			_milenor_leaderboard_submit_scores(scoresAsJson, onSuccessPtr, onErrorPtr);
			#endif
		}

		public static void Matchmake(string leaderboardId, string level, int offset, uint limit, MilenorLeaderboard.MatchmakeSuccessHandler onSuccess, MilenorLeaderboard.ErrorHandler onError)
		{
			#if UNITY_IPHONE && !UNITY_EDITOR
			IntPtr onSuccessPtr = GCHandle.ToIntPtr(GCHandle.Alloc(onSuccess));
			IntPtr onErrorPtr = GCHandle.ToIntPtr(GCHandle.Alloc(onError));
	
			_milenor_leaderboard_matchmake(leaderboardId, level, offset, limit, onSuccessPtr, onErrorPtr);
			#endif
		}


		public static void FetchScore(string leaderboardId, string level, MilenorLeaderboard.FetchScoreSuccessHandler onSuccess, MilenorLeaderboard.ErrorHandler onError)
		{
			#if UNITY_IPHONE && !UNITY_EDITOR
			
			IntPtr onSuccessPtr = GCHandle.ToIntPtr(GCHandle.Alloc(onSuccess));
			IntPtr onErrorPtr = GCHandle.ToIntPtr(GCHandle.Alloc(onError));
			
			_milenor_leaderboard_fetch_score(leaderboardId, level, onSuccessPtr, onErrorPtr);
			#endif
		}

		public static void FetchScores(string[] accountIds, string leaderboardId, string level, MilenorLeaderboard.FetchScoresSuccessHandler onSuccess, MilenorLeaderboard.ErrorHandler onError)
		{
			#if UNITY_IPHONE && !UNITY_EDITOR
			
			IntPtr onSuccessPtr = GCHandle.ToIntPtr(GCHandle.Alloc(onSuccess));
			IntPtr onErrorPtr = GCHandle.ToIntPtr(GCHandle.Alloc(onError));
			
			var accountsAsString = String.Join(",", accountIds);

			_milenor_leaderboard_fetch_scores(accountsAsString, leaderboardId, level, onSuccessPtr, onErrorPtr);
			#endif
		}


		public static void QueryScores(MilenorLeaderboardQueryParam param, MilenorLeaderboard.QueryScoresSuccessHandler onSuccess, MilenorLeaderboard.ErrorHandler onError)
		{
			#if UNITY_IPHONE && !UNITY_EDITOR
			IntPtr onSuccessPtr = GCHandle.ToIntPtr(GCHandle.Alloc(onSuccess));
			IntPtr onErrorPtr = GCHandle.ToIntPtr(GCHandle.Alloc(onError));
			
			_milenor_leaderboard_query_scores(ref param, onSuccessPtr, onErrorPtr);
			#endif
		}

		static void _FreeGCHandleForPtr (IntPtr ptr)
		{
			GCHandle gcHandle = (GCHandle)ptr;
			gcHandle.Free ();
		}
			
		static void AddScoresToList(string scoresJson, out List<MilenorLeaderboardScore> scores)
		{
			var scoresById = MiniJSON.Json.Deserialize (scoresJson) as Dictionary<string,object>;
			scores = new List<MilenorLeaderboardScore> ();
			
			var ranks = new List<int> ();
			foreach (var playerKV in scoresById) {
				
				var playerScores = (List<object>)(playerKV.Value);
				
				foreach(var rawScore in playerScores) {
					
					var jsonDictScore = (Dictionary<string,object>)rawScore;
					var gameScore = MilenorGameScore.GameScoreFromJSON(jsonDictScore);
					
					var lScore = new MilenorLeaderboardScore();
					lScore.Rank = Convert.ToUInt32 (ranks.Count + 1);
					lScore.Score = gameScore;
					scores.Add (lScore);
					ranks.Add (0);
				}
			}
		}

		[MonoPInvokeCallback (typeof(SubmitScoreSuccessHandler))]
		static void OnSubmitScoreSuccess(IntPtr onSuccessPtr, IntPtr onErrorPtr) 
		{
			MilenorLeaderboard.SubmitScoreSuccessHandler handler = (MilenorLeaderboard.SubmitScoreSuccessHandler)GCHandle.FromIntPtr (onSuccessPtr).Target;
			handler();
			
			_FreeGCHandleForPtr (onSuccessPtr);
			_FreeGCHandleForPtr (onErrorPtr);
		}

		[MonoPInvokeCallback (typeof(MatchmakeSuccessHandler))]
		static void OnMatchmakeSuccess(string leaderboardScoresAsJson, IntPtr onSuccessPtr, IntPtr onErrorPtr) 
		{
			List<MilenorLeaderboardScore> scores;
			AddScoresToList (leaderboardScoresAsJson, out scores);
			
			MilenorLeaderboard.MatchmakeSuccessHandler handler = (MilenorLeaderboard.MatchmakeSuccessHandler)GCHandle.FromIntPtr (onSuccessPtr).Target;
			handler(scores);
			
			_FreeGCHandleForPtr (onSuccessPtr);
			_FreeGCHandleForPtr (onErrorPtr);
		}

		
		[MonoPInvokeCallback (typeof(FetchScoreSuccessHandler))]
		static void OnFetchScoreSuccess(string leaderboardScoreAsJson, IntPtr onSuccessPtr, IntPtr onErrorPtr) 
		{
			var scoreJson = MiniJSON.Json.Deserialize (leaderboardScoreAsJson) as Dictionary<string,object>;
			var score = MilenorGameScore.GameScoreFromJSON (scoreJson);
			
			MilenorLeaderboard.FetchScoreSuccessHandler handler = (MilenorLeaderboard.FetchScoreSuccessHandler)GCHandle.FromIntPtr(onSuccessPtr).Target;
			handler(new MilenorLeaderboardScore { Score = score });
			
			_FreeGCHandleForPtr(onSuccessPtr);
			_FreeGCHandleForPtr(onErrorPtr);
		}
		
		[MonoPInvokeCallback (typeof(FetchScoresSuccessHandler))]
		static void OnFetchScoresSuccess(string leaderboardScoresAsJson, IntPtr onSuccessPtr, IntPtr onErrorPtr) 
		{
			List<MilenorLeaderboardScore> scores;
			AddScoresToList (leaderboardScoresAsJson, out scores);
			
			MilenorLeaderboard.FetchScoresSuccessHandler handler = (MilenorLeaderboard.FetchScoresSuccessHandler)GCHandle.FromIntPtr(onSuccessPtr).Target;
			handler(scores);
			
			_FreeGCHandleForPtr(onSuccessPtr);
			_FreeGCHandleForPtr(onErrorPtr);
		}

		[MonoPInvokeCallback (typeof(QueryScoresSuccessHandler))]
		static void OnQueryScoresSuccess(string leaderboardScoresAsJson, IntPtr onSuccessPtr, IntPtr onErrorPtr) 
		{

			List<MilenorLeaderboardScore> scores;
			AddScoresToList (leaderboardScoresAsJson, out scores);
			
			MilenorLeaderboard.QueryScoresSuccessHandler handler = (MilenorLeaderboard.QueryScoresSuccessHandler)GCHandle.FromIntPtr (onSuccessPtr).Target;
			handler (scores);
			
			_FreeGCHandleForPtr (onSuccessPtr);
			_FreeGCHandleForPtr (onErrorPtr);
		}
		
		[MonoPInvokeCallback (typeof(ErrorHandler))]
		static void OnError(MilenorLeaderboard.Error errorCode, IntPtr onSuccessPtr, IntPtr onErrorPtr)
		{
			MilenorLeaderboard.ErrorHandler handler = (MilenorLeaderboard.ErrorHandler)GCHandle.FromIntPtr (onErrorPtr).Target;
			handler (errorCode);
			
			_FreeGCHandleForPtr (onSuccessPtr);
			_FreeGCHandleForPtr (onErrorPtr);
		}
	}
}
