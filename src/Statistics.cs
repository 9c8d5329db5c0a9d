/*
 * Tracks flight statistics and keeps a StageRecord per stage id, saved together as one JSON string
 * under the StageRecords key. Awake sets the static Instance and loads the records, so reading
 * records before it runs hits a null dictionary. SetStageStats takes a stage's stored record,
 * replaces its distance, crashes, flight time and finished flag, and hands it to SaveRecord.
 * SaveRecord raises best progress, adds any stars the record now earns and writes every record
 * back.
 */
using UnityEngine;
using System.Collections.Generic;
using Leaderboards;
using Worldmap;
using RENROREX.Signals;
using RENROREX.Misc;
using Newtonsoft.Json;

public class Statistics : MonoBehaviour, IChainListener {

    public const long MilenorScoreOffset = 1000000;
    const int CHALLENGE_DAILY_RETRIES = 25;

    // Stars needed in order to open the worlds
    public int[] WorldStarCosts;


    public GameObject Plane;
    BubbleSignal _signal;

    float distanceFlight;
    float distanceTotal;
    float tempdistance;
    float alltimeDistance;
    uint alltimeCrashes;
    float alltimeFlightTime, alltimeLongestFlight;
    float alltimeDistanceWithoutCrashing;
    uint crashes;
    string currentStage;
    float distanceWithoutCrashing;
    int coinsCollected;
    int checkpointsOpened;
    float recordDistance;
    uint recordCrashes;
    uint sessionCount;

    /// <summary>
    /// Null until LoadStats runs; GetStageRecord and SaveRecord throw NullReferenceException before
    /// then.
    /// </summary>
    Dictionary<string, StageRecord> stageRecords = null;

    /// <summary>
    /// A value type: GetStageRecord returns a copy, so edits persist only when passed back through
    /// SaveRecord.
    /// </summary>
    public struct StageRecord {
        public float distance;
        public uint crashes;
        public float flightTime;
        public bool finished;
        public int checkpoints;
        public int checkpointsOpened;
        public int coins;
        public int coinsCollected;
        public float challengeAlltimeDistance;
        public float challengeTodayDistance;
        public bool brandedBonusCollected;
        public float bestProgress;
        public bool earnedFirstStar;
        public bool earnedSecondStar;
        public bool earnedThirdStar;
    }

    bool inFirstCheckpoint = true;
    bool stageActive = false;
    static Statistics _instance;
    public static Statistics Instance { get { return _instance; } }

    /// <summary>
    /// Keeps only the floored distance and the crashes; a distance of 123.9 is stored as 123.
    /// </summary>
    public StageRecord LastRecord { set { recordDistance = Mathf.Floor(value.distance); recordCrashes = value.crashes; } }
    public float LevelLength { get; private set; }
    public float LevelProgress { get; private set; }
    public float LevelDistanceToGo { get; private set; }
    public bool InStage { get; private set; }

    public bool IsCrashed { set; private get; }

    public void WarpCheckpoint(float addToDistance = 999, uint addToCrashes = 999)
    {
    }

	public void SetLastDistance(float distance)
	{
	}

    public void SetSavedProgress(float distance, uint crashes, float distanceWithoutCrashing, bool firstCheckpoint) {
    }

    void Awake()
    {
        // Set on every Awake before loading, so a later Statistics replaces an earlier one as
        // Instance.
        _instance = this;
        LoadStats();
    }

    void LoadConfig() {
    }

    void Update() {
    }

    void SetStage(string stage, Vector3 stageStartPoint, Vector3 stageEndPoint)
    {
    }

    public void SetFullStars()
    {
    }

    public void ResetAllStats()
    {
    }

    void ResetStats()
    {
    }

    /// <summary>
    /// Reads back the stage records that SaveRecord kept.
    /// </summary>
    public void LoadStats()
    {
        // A missing save value, or text that deserializes to null, yields an empty dictionary.
        stageRecords = JsonConvert.DeserializeObject<Dictionary<string, StageRecord>>(DefaultSave.GetSaveValue<string>(StageRecordsKey) ?? "") ?? new Dictionary<string, StageRecord>();
    }

    /// <summary>
    /// A stage never recorded gives an empty record.
    /// </summary>
    public StageRecord GetStageRecord(string stageId)
    {
        StageRecord r;
        // A stage never seen leaves r at its default: zero numbers, false flags, zero best
        // progress.
        stageRecords.TryGetValue(stageId, out r);
        return r;
    }

    public void SaveStats(string saveStage = "")
    {
    }

    StageRecord currentRecord;
    const string StageRecordsKey = "StageRecords";

    /// <summary>
    /// Keeps the record under its stage's VisibleStageId with the stars it earns, and saves all
    /// records. Earned stars stay earned.
    /// </summary>
    void SaveRecord(StageRecord r, string key)
    {
        StageInfo info = GameRoot.GetStageInfo(key);
        // Best progress never falls: a finished run counts as 100, otherwise the current
        // LevelProgress; with best 60 and an unfinished run at 40 it stays 60.
        r.bestProgress = System.Math.Max(r.bestProgress, r.finished ? 100 : LevelProgress);
        // With |= a star earned earlier stays earned even when this run misses it.
        r.earnedFirstStar |= r.finished;
        // Distance stages use the distance and crash rules, others the progress rules; with
        // MedalDistance 500 and MedalCrashCount 3, a record of 520 and 2 crashes earns stars two
        // and three.
        r.earnedSecondStar |= info.count_distance ? info.GetBeatStarRequirement(r, 0) : info.GetBeatStarProgressRequirement(r, 0);
        r.earnedThirdStar |= info.count_distance ? info.GetBeatStarRequirement(r, 1) : info.GetBeatStarProgressRequirement(r, 1);
        stageRecords[key] = r;
        // Writes the whole dictionary on every call, not only this record.
        DefaultSave.SaveValue(StageRecordsKey, JsonConvert.SerializeObject(stageRecords));
    }


    void UpdateStageStats()
    {

    }

    void NewCheckPoint(safezone zone)
    {
    }

    public void SetStageStats(string stageId, float distance, int crashes, float flightTime, bool finished)
    {
        // Starting from the stored record keeps coins, checkpoints and earned stars; only four
        // fields are replaced.
        StageRecord r = GetStageRecord(stageId);
        r.distance = distance;
        // The cast is unchecked, so a negative count wraps: -1 becomes 4294967295 and fails every
        // crash rule.
        r.crashes = (uint)crashes;
        r.flightTime = flightTime;
        r.finished = finished;
        SaveRecord(r, stageId);
    }

    public void SetCoinStats(string stageId, int coins, int coinsCollected) {
    }

    void SetBrandedBonusCollected(string stageId, bool collected) {
    }

    public void SetCheckpointStats(string stageId, int checkpoints, int checkpointsOpened)
    {
    }

    public void ReduceStageTry(string stageId)
    {
    }

    public void AddStageTries(string stageId) {
    }

    #region Signals
    // Handle auto updating signal
    public void Listen<T>(T message)
    {
    }

    #endregion

    void OnScorePosted()
    {
    }

    void OnScoreError(MilenorLeaderboard.Error error)
    {
    }

    void GCScoreCallback(bool succeeded)
    {
    }
}
