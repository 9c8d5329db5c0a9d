// Stand-in for the Milenor SDK's missing managed part: MilenorLeaderboardQueryParam, the query
// that MilenorLeaderboard.QueryScores passes by ref to _milenor_leaderboard_query_scores.
// The layout the native stand-in reads:
//   struct { const char *leaderboardId; const char *level; const char *accountIds;
//            int32_t offset; uint32_t limit; }
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential)]
public struct MilenorLeaderboardQueryParam
{
    public string leaderboardId;

    public string level;

    /// <summary>
    /// Account ids joined by ",", or null for every account.
    /// </summary>
    public string accountIds;

    /// <summary>
    /// Index of the first ranked score to return.
    /// </summary>
    public int offset;

    /// <summary>
    /// The largest number of scores to return.
    /// </summary>
    public uint limit;
}
