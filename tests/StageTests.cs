/*
 * Checks how StageManager reads its stage tables from two maps. The tests cover the order of
 * stages, world names mapped to types, duplicate ids, the first and last stage of the current map,
 * stage roots replaced on load, an unlocked record kept across a restart, and the debug unlock
 * only in development. Private fields are read by reflection.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class StageTests
{
    /// <summary>
    /// Statistics is added before the manager, and one frame runs so that start-up reads both maps
    /// before the tests look at Stages.
    /// </summary>
    static StageManager StartedManager(bool development = false)
    {
        TestScene.Fresh(development);
        TestScene.Add<Statistics>();
        var manager = TestScene.Add<StageManager>();
        Host.Frame();
        return manager;
    }

    static object Field(object o, string name)
    {
        // GetValue on a null field throws, so a renamed or public field fails the test with an
        // exception rather than a clear assert.
        return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
    }

    [Fact]
    public void ManagerStartReadsBothMaps()
    {
        var stages = StartedManager().Stages;
        // Map one's stages come first, then map two's, in the order given here.
        Assert.Equal(new[] { "Stage1", "Stage2", "Boss1", "Stage3", "Challenge1" }, stages.Keys);
        Assert.Equal(StageType.Boss, stages["Boss1"].LevelType);
        Assert.True(stages["Challenge1"].isBrandedLevel);
        Assert.False(stages["Stage3"].isBrandedLevel);
        Assert.True(stages["Challenge1"].noBrandedInterstitial);
    }

    [Fact]
    public void WorldNamesMapAndUnknownGivesGrass()
    {
        var stages = StartedManager().Stages;
        Assert.Equal(StageInfo.WORLD_TYPE.Winter, stages["Stage2"].WorldType);
        Assert.Equal(StageInfo.WORLD_TYPE.Desert, stages["Boss1"].WorldType);
        Assert.Equal(StageInfo.WORLD_TYPE.Jungle, stages["Stage3"].WorldType);
        Assert.Equal(StageInfo.WORLD_TYPE.Grass, stages["Challenge1"].WorldType); // "Moon"
    }

    [Fact]
    public void DuplicateIdKeepsMapOnesStage()
    {
        // Stage1 also appears in map two, but the first entry read is kept, with its scene name
        // and Grass world.
        var stage1 = StartedManager().Stages["Stage1"];
        Assert.Equal("Stage1", stage1.SceneName);
        Assert.Equal(StageInfo.WORLD_TYPE.Grass, stage1.WorldType);
    }

    [Fact]
    public void MapTwoMakesItsFirstAndLastStagesActive()
    {
        var manager = StartedManager();
        Assert.Equal("Stage1", Field(manager, "_firstStageName"));
        Assert.Equal("Boss1", Field(manager, "_lastStageName"));
        // Setting CurrentMap to 2 recomputes the private first and last stage names.
        manager.CurrentMap = 2;
        Assert.Equal("Stage3", Field(manager, "_firstStageName")); // map 2's skipped duplicate is not first
        Assert.Equal("Challenge1", Field(manager, "_lastStageName"));
    }

    [Fact]
    public void LoadStageReplacesTheRootAndLogsAnUnknownId()
    {
        var manager = StartedManager();
        manager.LoadStage("Stage1");
        var first = GameObject.Find("Stage1Root");
        Assert.NotNull(first);
        manager.LoadStage("Boss1");
        // Comparing with == uses Unity's equality, which is true for a destroyed object, so this
        // shows the old root is gone.
        Assert.True(first == null);
        Assert.NotNull(GameObject.Find("Boss1Root"));
        // An unknown id is logged and leaves the current Boss1Root in place.
        string log = TestScene.Capture(() => manager.LoadStage("Nope"));
        Assert.Contains("StageManager failed to load stage: Nope", log);
        Assert.NotNull(GameObject.Find("Boss1Root"));
    }

    [Fact]
    public void UnlockedStageRecordSurvivesARestart()
    {
        StartedManager().UnlockStage("Stage2");
        // After Reset, Statistics is added again so that the player data is read back from the
        // saved prefs.
        Host.Reset();
        TestScene.Add<Statistics>();
        var record = GameRoot.GetPlayerData().GetStageRecord("Stage2");
        Assert.Equal(1000f, record.distance);
        Assert.Equal(0u, record.crashes);
        Assert.True(record.finished);
    }

    [Theory]
    [InlineData(true, 4)]
    [InlineData(false, 0)]
    public void DebugUnlockAllStagesOnlyInDevelopmentAndNotBosses(bool development, int unlocked)
    {
        // Only a development build marks the four non-boss stages finished. Boss1 stays unfinished
        // either way.
        StartedManager(development).DebugUnlockAllStages();
        var data = GameRoot.GetPlayerData();
        Assert.Equal(unlocked, new[] { "Stage1", "Stage2", "Stage3", "Challenge1" }.Count(id => data.GetStageRecord(id).finished));
        Assert.False(data.GetStageRecord("Boss1").finished);
    }
}
