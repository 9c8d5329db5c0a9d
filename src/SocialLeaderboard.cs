/*
 * MonoBehaviour for world-map leaderboards, with a leaderboard name constant for each of two maps
 * and two SocialAvatar dictionaries keyed by string.
 */
using UnityEngine;
using System.Collections.Generic;
using Leaderboards;

public class SocialLeaderboard : MonoBehaviour {

    public const string MAP_LEADERBOARD_NAME = "WorldMap";
    public const string MAP_LEADERBOARD_NAME2 = "WorldMap2";
    private const int avatarSize = 200;

    GameObject avatarBase;
    float checkTime = 0;
    float checkTime2 = 0;
    Dictionary<string, SocialAvatar> avatarObjects;
    Dictionary<string, SocialAvatar> avatarObjectsMap2;
    static SocialLeaderboard _instance;

    void Start () {
    }

    // Update is called once per frame
    void Update () {
    }

    public void GetScores (string map) {
    }

    /// <summary>
    /// Passing players by ref lets the method replace the caller's dictionary reference, not only
    /// its contents.
    /// </summary>
    void AddScores (ref Dictionary<string, SocialAvatar> players, int pack, List<LeaderboardScore> scores) {
    }

    // Posts the max score of the player in a stage
    public void PostScore (StageInfo stageInfo) {
    }
    
    void OnScorePosted() {
    }

    void OnScoreError(MilenorLeaderboard.Error error) {
    }
}
