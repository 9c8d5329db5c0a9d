using UnityEngine;

/// <summary>
/// Serializable, so Unity can show and store it in the inspector.
/// </summary>
[System.Serializable]
public class StageInfo
{
    /// <summary>
    /// StageManager maps any unrecognised world name to Grass.
    /// </summary>
    public enum WORLD_TYPE
    {
        Grass,
        Winter,
        Future,
        Desert,
        Welcome,
        Jungle,
    }

    public WORLD_TYPE WorldType;

    public string VisibleStageId;
    public string StageName;
    public string SceneName;
    public string RootObjectName;
    public float MedalDistance;
    public int MedalCrashCount;
    public int CoinsInStage;
    public int CheckpointsInStage; // excluding first and last

    public bool SpecialStage;
    public StageType LevelType;
    public bool UnderConstructionWhenUnlocking;
    public bool ThisIsFirstStage;
    public bool ThisIsLastStage;

    /// <summary>
    /// Range only limits inspector input; StageManager writes config values here without clamping.
    /// </summary>
    [Range(0, 4)]
    public int Difficulty;
    public TreasureType Treasure;
    public int BossMedalLimit;
    /// <summary>
    /// StageManager sets this for every Challenge stage and leaves it false otherwise.
    /// </summary>
    public bool isBrandedLevel;
    public bool noBrandedInterstitial;

    /// <summary>
    /// Like Difficulty, limited only in the inspector.
    /// </summary>
    [Range(0, 1)]
    public int PackNumber;

    /// <summary>
    /// What a star asks for: a distance to fly, or a progress in percent.
    /// </summary>
    public struct StarRequirement
    {
        public float distance;
        public float progress;
    }

    /// <summary>
    /// Stages with a medal distance are scored by distance, the others by progress.
    /// </summary>
    public bool count_distance { get { return MedalDistance > 0; } }
    public string goal_id { get { return LevelType.ToString(); } }

    public string GetID()
    {
        return VisibleStageId;
    }

    /// <summary>
    /// Star 1 is finishing the stage, star 2 reaching MedalDistance, star 3 reaching it within
    /// MedalCrashCount crashes; every star asks for MedalDistance or full progress.
    /// </summary>
    public StarRequirement GetStarRequirement(int star)
    {
        StarRequirement requirement;
        requirement.distance = MedalDistance;
        requirement.progress = 100;
        return requirement;
    }

    /// <summary>
    /// Rule 0 is the distance rule, rule 1 the crash rule.
    /// </summary>
    public bool GetBeatStarRequirement(Statistics.StageRecord record, int rule)
    {
        bool reached = record.distance >= MedalDistance;
        return rule == 0 ? reached : reached && record.crashes <= MedalCrashCount;
    }

    public bool GetBeatStarProgressRequirement(Statistics.StageRecord record, int rule)
    {
        bool reached = record.bestProgress >= 100;
        return rule == 0 ? reached : reached && record.crashes <= MedalCrashCount;
    }
}
