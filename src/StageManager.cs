/*
 * Loads two maps' stage definitions from text resources into one Stages dictionary keyed by stage
 * identifier, tracks each map's first and last stage, and instantiates a stage's prefab as the
 * current root object. Stages must already exist, since LoadStages clears it rather than creating
 * it, and LoadStage, LoadingStage and DebugUnlockAllStages all read what LoadStages put there.
 * Only the first manager is kept and survives scene loads. Setting CurrentMap to 2 makes map 2's
 * first and last stage names the active ones, and unlocking writes records through
 * Statistics.SetStageStats.
 */
using UnityEngine;
using System.Collections.Generic;
using RENROREX.Signals;
using Wps;
using LoadingState = RENROREX.Signals.LoadingState;
using Worldmap;

// Loads stages, places them on the levelsection
public partial class StageManager : MonoBehaviour {

    /// <summary>
    /// Both maps share this dictionary, so identifiers must be unique across maps; a map-2 stage
    /// whose id already came from map 1 is skipped.
    /// </summary>
    public Dictionary<string, StageInfo> Stages;
    public Dictionary<string, Hangar> StageHangar;

    /// <summary>
    /// Assigned by the first Awake only.
    /// </summary>
    static StageManager _manager;

    /// <summary>
    /// Active first and last stage ids; LoadStages fills them from map 1 and CurrentMap = 2
    /// overwrites them with map 2's.
    /// </summary>
    string _firstStageName = "";
    string _lastStageName = "";

	/// <summary>
	/// Map 2's first and last ids; LoadStages sets them but does not reset them, so they keep
	/// values from earlier loads.
	/// </summary>
	string _firstStageName2 = "";
	string _lastStageName2 = "";

    private string _currentStage = "";
    private GameObject _currentStageRoot;
    BubbleSignal _stageSignal;

    private bool stageLoaded = false;
    private int stageLoadRetries = 0;

    public bool FirstLoad = true;

    /// <summary>
    /// Set to 1 by Awake; only the value 2 changes the active first and last names.
    /// </summary>
    int currentMap;
    bool loading;
    /// <summary>
    /// Assigned once: LoadStages sets these only while they are still null, so later reloads keep
    /// the first values.
    /// </summary>
    string firstStageNormal;
    string firstStageNormal2;

	/// <summary>
	/// Setting 2 copies map 2's names over the active ones; any other value only stores the number,
	/// and map 1's names come back only from LoadStages.
	/// </summary>
	public int CurrentMap {
		set {
			currentMap = value;
			if (currentMap == 2) {
				_firstStageName = _firstStageName2;
				_lastStageName = _lastStageName2;
			}
		}
	}

    /// <summary>
    /// Write-only; true clears stageLoaded and false is ignored.
    /// </summary>
    public bool StageOver {
        set {
            if (value) {
                stageLoaded = false;
            }
        }
    }


    /// <summary>
    /// Write-only: records the stage, marks loading, finds the already existing root object by
    /// name, then hands the id to Level by stage type. An id missing from Stages makes the indexer
    /// throw KeyNotFoundException, and a type other than Normal, Boss or Challenge reaches no Level
    /// call.
    /// </summary>
    private string LoadingStage {
        set {
            _currentStage = value;
            loading = true;
            stageLoaded = false;

            // GameObject.Find returns null when no active object has this name, leaving
            // _currentStageRoot null.
            _currentStageRoot = GameObject.Find(StageManager.Manager.Stages[value].RootObjectName);

            if (StageManager.Manager.Stages[value].LevelType == StageType.Normal) {
                Level.Instance.LoadStage(value);
            }
            else if (StageManager.Manager.Stages[value].LevelType == StageType.Boss) {
                Level.Instance.LoadBossStage(value);
            }
            else if (StageManager.Manager.Stages[value].LevelType == StageType.Challenge) {
                Level.Instance.LoadChallengeStage(value);
            }
        }
    }

    /// <summary>
    /// Only records the id; unlike LoadingStage it loads nothing and leaves the loading flags
    /// alone.
    /// </summary>
    public string SelectedStage {
        set {
            _currentStage = value;
        }
    }

    void Awake()
    {
        // The first instance becomes the shared manager, survives scene loads and starts on map 1;
        // a later one only logs through Utils.Assert and stays in the scene.
        if (_manager == null) {
            _manager = this;
            DontDestroyOnLoad(gameObject);
            _manager.currentMap = 1;
        }
        else {
            Utils.Assert(false, "Suspicious - previous stagemanager still hanging around");
        }
    }

    void Update()
    {
    }

    void Changetiles(Material tileToMaterial) {
    }

    public void LoadStages()
    {
        // Clearing first keeps a reload from hitting duplicate keys in Stages.Add.
        Stages.Clear();
        _firstStageName = "";
        _lastStageName = "";

		TextAsset stageConfigs = Resources.Load<TextAsset>("StageDatasMAP1");
		TextAsset stageConfigs2 = Resources.Load<TextAsset>("StageDatasMAP2");
        // Every asset under Sprites/WorldMap is copied into a Material array, so a non-Material
        // asset makes CopyTo throw, and an empty folder makes the [0] read throw
        // IndexOutOfRangeException.
        Object[] worldMapAssets = Resources.LoadAll("Sprites/WorldMap");
        Material[]  tileMaterials = new Material[worldMapAssets.Length];
        worldMapAssets.CopyTo(tileMaterials, 0);
        Changetiles(tileMaterials[0]);
        StageConfig conf = StageConfig.Load(stageConfigs);
        // The first occurrence of an identifier wins; later duplicates are skipped without notice.
        foreach (StageConfig.Stage stage in conf.Stages) {

            if (!Stages.ContainsKey(stage.StageIdentifier))
            {
                StageInfo info = new StageInfo();
                info.VisibleStageId = stage.VisibleStageIdentifier;
                info.StageName = stage.StageName;
                info.SceneName = stage.SceneName;
                info.RootObjectName = stage.RootObjectName;
                info.MedalDistance = stage.MedalDistance;
                info.MedalCrashCount = stage.MedalCrashCount;
                info.CoinsInStage = stage.CoinsInStage;
                info.CheckpointsInStage = stage.CheckpointsInStage;
                info.ThisIsFirstStage = stage.FirstStage;
                info.ThisIsLastStage = stage.LastStage;
                info.Difficulty = stage.Difficulty;
                info.Treasure = stage.Treasure;
                info.BossMedalLimit = stage.BossMedalLimit;
                info.PackNumber = stage.PackNumber;
                info.noBrandedInterstitial = stage.noBrandedInterstitial;

                // Exact, case-sensitive comparison: any unlisted value, such as "desert" in lower
                // case, becomes Grass.
                if (stage.StageWorld == "Desert")
                    info.WorldType = StageInfo.WORLD_TYPE.Desert;
                else if (stage.StageWorld == "Winter")
                    info.WorldType = StageInfo.WORLD_TYPE.Winter;
                else if (stage.StageWorld == "Future")
                    info.WorldType = StageInfo.WORLD_TYPE.Future;
                else if (stage.StageWorld == "Welcome")
                    info.WorldType = StageInfo.WORLD_TYPE.Welcome;
                else if (stage.StageWorld == "Jungle")
                    info.WorldType = StageInfo.WORLD_TYPE.Jungle;
                else
                    info.WorldType = StageInfo.WORLD_TYPE.Grass;

                if (stage.SpecialStage == true)
                    info.SpecialStage = true;
                else
                    info.SpecialStage = false;

                info.LevelType = stage.Type;
                info.UnderConstructionWhenUnlocking = stage.UnderConstructionWhenUnlocking;

                // If several stages are flagged first or last, the one read last wins.
                if (info.ThisIsFirstStage) {
                    _firstStageName = stage.StageIdentifier;
                }
                if (info.ThisIsLastStage) {
                    _lastStageName = stage.StageIdentifier;
                }

                // Only Challenge stages are marked branded; others keep the default false.
                if (stage.Type == StageType.Challenge)
                    info.isBrandedLevel = true;

                Stages.Add(stage.StageIdentifier, info);
            }
        }

        // Map 2 gets the same copy, except that its first and last flags go to the map-2 names.
        StageConfig conf2 = StageConfig.Load(stageConfigs2);
        foreach (StageConfig.Stage stage in conf2.Stages) {

            if (!Stages.ContainsKey(stage.StageIdentifier))
            {
                StageInfo info = new StageInfo();
                info.VisibleStageId = stage.VisibleStageIdentifier;
                info.StageName = stage.StageName;
                info.SceneName = stage.SceneName;
                info.RootObjectName = stage.RootObjectName;
                info.MedalDistance = stage.MedalDistance;
                info.MedalCrashCount = stage.MedalCrashCount;
                info.CoinsInStage = stage.CoinsInStage;
                info.CheckpointsInStage = stage.CheckpointsInStage;
                info.ThisIsFirstStage = stage.FirstStage;
                info.ThisIsLastStage = stage.LastStage;
                info.Difficulty = stage.Difficulty;
                info.Treasure = stage.Treasure;
                info.BossMedalLimit = stage.BossMedalLimit;
                info.PackNumber = stage.PackNumber;
                info.noBrandedInterstitial = stage.noBrandedInterstitial;

                if (stage.StageWorld == "Desert")
                    info.WorldType = StageInfo.WORLD_TYPE.Desert;
                else if (stage.StageWorld == "Winter")
                    info.WorldType = StageInfo.WORLD_TYPE.Winter;
                else if (stage.StageWorld == "Future")
                    info.WorldType = StageInfo.WORLD_TYPE.Future;
                else if (stage.StageWorld == "Welcome")
                    info.WorldType = StageInfo.WORLD_TYPE.Welcome;
                else if (stage.StageWorld == "Jungle")
                    info.WorldType = StageInfo.WORLD_TYPE.Jungle;
                else
                    info.WorldType = StageInfo.WORLD_TYPE.Grass;

                if (stage.SpecialStage == true)
                    info.SpecialStage = true;
                else
                    info.SpecialStage = false;

                info.LevelType = stage.Type;
                info.UnderConstructionWhenUnlocking = stage.UnderConstructionWhenUnlocking;

                if (info.ThisIsFirstStage)
                    _firstStageName2 = stage.StageIdentifier;
                if (info.ThisIsLastStage)
                    _lastStageName2 = stage.StageIdentifier;

                if (stage.Type == StageType.Challenge)
                    info.isBrandedLevel = true;

                Stages.Add(stage.StageIdentifier, info);
            }
        }

        // Remembers each map's first stage only if one was found and only the first time.
        if (firstStageNormal == null && _firstStageName != "")
            firstStageNormal = _firstStageName;
        if (firstStageNormal2 == null && _firstStageName2 != "")
            firstStageNormal2 = _firstStageName2;
    }

    void ValidateStageChain(string firstStage) {
    }

    public void StagePassed(bool wasPassedPreviously) {
    }

    /// <summary>
    /// Unlike LoadingStage, this destroys the previous root and instantiates the prefab
    /// Level/&lt;SceneName&gt; from Resources, renaming it to RootObjectName so a later
    /// GameObject.Find by that name finds it. Unknown ids are only logged.
    /// </summary>
    public void LoadStage(string id)
    {
        if (Stages.ContainsKey(id))
        {
            _currentStage = id;
            loading = true;
            stageLoaded = false;

            Destroy(_currentStageRoot);
            // Resets ambient light so a previous stage's setting does not carry into the new one.
            RenderSettings.ambientLight = new Color(1f, 1f, 1f, 1f);

            // Resources.Load returns null for a missing prefab, and Instantiate then throws.
            _currentStageRoot = (GameObject)Instantiate(Resources.Load("Level/" + Stages[id].SceneName));
            _currentStageRoot.name = Stages[id].RootObjectName;
        }
        else
        {
            Debug.Log("StageManager failed to load stage: " + id);
        }
    }
    public void ResetUnlocks() {
    }

    void LoadUnlocks()
    {
    }

    void SaveUnlocks()
    {
    }

    /// <summary>
    /// Works only in DebugSettings.Mode. Each non-boss stage gets a finished record of distance
    /// 1000 and 0 crashes under its VisibleStageId; with MedalDistance 800 and MedalCrashCount 2,
    /// SaveRecord then grants all three stars.
    /// </summary>
    public void DebugUnlockAllStages()
    {
        if (!DebugSettings.Mode) {
            return;
        }

        foreach (StageInfo si in Stages.Values) {
            if (si.LevelType != StageType.Boss)
                Statistics.Instance.SetStageStats(si.VisibleStageId, 1000f, 0, 1.0f, true);
        }
    }

    /// <summary>
    /// Writes the same finished stats for any name, without checking that it is in Stages.
    /// </summary>
    public void UnlockStage(string name)
    {
        Statistics.Instance.SetStageStats(name, 1000f, 0, 1.0f, true);
    }

}
