/*
 * Reads one map's stage list from JSON into StageConfig, whose Stage entries take the JSON fields
 * by name. Stage loads are routed through Level, a shared instance created on first access. Its
 * three load methods all pass the id to StageManager.Manager.LoadStage, so boss and challenge
 * stages load just as normal ones do.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The stages of one map, read from a JSON text asset:
/// { "Stages": [ { "StageIdentifier": "...", ... }, ... ] }.
/// </summary>
public class StageConfig {

    public List<StageConfig.Stage> Stages = new List<StageConfig.Stage>();

    public class Stage {
        public string StageIdentifier;
        public string VisibleStageIdentifier;
        public string StageName;
        public string SceneName;
        public string RootObjectName;
        public string StageWorld;
        public float MedalDistance;
        public int MedalCrashCount;
        public int CoinsInStage;
        public int CheckpointsInStage;
        public bool FirstStage;
        public bool LastStage;
        public int Difficulty;
        public TreasureType Treasure;
        public int BossMedalLimit;
        public int PackNumber;
        public bool noBrandedInterstitial;
        public bool SpecialStage;
        /// <summary>
        /// With Newtonsoft's default enum handling, the JSON may give this as the member's name or
        /// as its number.
        /// </summary>
        public StageType Type;
        public bool UnderConstructionWhenUnlocking;
    }

    /// <summary>
    /// The stage data is JSON: {"Stages":[{...}]}.
    /// </summary>
    public static StageConfig Load(TextAsset asset)
    {
        // Newtonsoft fills the public fields by matching JSON keys to their names, and a key
        // missing from the JSON leaves its field at the default. When "Stages" is absent, the list
        // stays the empty one from the initializer.
        return JsonConvert.DeserializeObject<StageConfig>(asset.text);
    }
}

public enum StageType {
    Normal,
    Boss,
    Challenge
}

public enum TreasureType {
}

/// <summary>
/// Loads the content of a stage through the stage manager.
/// </summary>
public class Level {

    private static Level _instance;

    public static Level Instance {
        get {
            if (_instance == null) {
                _instance = new Level();
            }
            return _instance;
        }
    }

    public void LoadStage(string id)
    {
        StageManager.Manager.LoadStage(id);
    }

    public void LoadBossStage(string id)
    {
        StageManager.Manager.LoadStage(id);
    }

    public void LoadChallengeStage(string id)
    {
        StageManager.Manager.LoadStage(id);
    }
}

public class Hangar {
}
