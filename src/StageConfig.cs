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
        public StageType Type;
        public bool UnderConstructionWhenUnlocking;
    }

    /// <summary>
    /// A missing asset or text that does not parse gives a config without stages; a parse error
    /// is logged.
    /// </summary>
    public static StageConfig Load(TextAsset asset)
    {
        StageConfig config = null;
        if (asset != null && !string.IsNullOrEmpty(asset.text)) {
            try {
                config = JsonConvert.DeserializeObject<StageConfig>(asset.text);
            }
            catch (JsonException e) {
                Debug.LogError("StageConfig " + asset.name + " does not parse: " + e.Message);
            }
        }

        if (config == null) {
            config = new StageConfig();
        }
        if (config.Stages == null) {
            config.Stages = new List<StageConfig.Stage>();
        }
        config.Stages.RemoveAll(stage => stage == null);
        return config;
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
