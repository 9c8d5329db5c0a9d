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
}
