/*
 * Checks the menu screens that Player.BuildScene builds. Each test starts from Scene, finds a
 * screen by the name of its component type, calls the screen's update, show or hide methods, and
 * reads texts, enabled flags and sprite-animation frames. Private fields are read by reflection to
 * check the localization reload delegate and a screen timer. Star rules are tested directly on
 * StageInfo, and also through Statistics, which writes the earned stars into the player's stage
 * record.
 */
using System;
using System.Reflection;
using RENROREX.Signals;
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>The player's scene, started.</summary>
    static void Scene()
    {
        TestScene.Fresh();
        TestScene.Capture(() => { Player.BuildScene(); Host.Frame(); });
    }

    /// <summary>
    /// Each screen object is named after its component type. For a missing name, Find returns null
    /// and GetComponent then throws.
    /// </summary>
    static T Screen<T>() where T : Component
    {
        return GameObject.Find(typeof(T).Name).GetComponent<T>();
    }

    /// <summary>
    /// Reads a non-public field, static or instance; pass null as o for a static field.
    /// </summary>
    static object Field(Type type, object o, string name)
    {
        return type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).GetValue(o);
    }

    [Fact]
    public void StageStartScreensShowTheRecordAndStars()
    {
        Scene();
        StageManager.Manager.UnlockStage("Stage1");
        var start = Screen<ScreenStageStart>();
        start.UpdateStageDetails("Stage1");
        Assert.Equal("Green Hills", start.textStageName.text);
        Assert.Equal("1000m", start.textDistance.text);
        Assert.Equal("0", start.textCrashes.text);
        Assert.Equal("Fly 800m", start.textStar2.text);
        // Stage1's record enables the crash record box and earns star 3, shown as frame 1 of its
        // animation.
        Assert.True(start.recordBoxCrashes.enabled);
        Assert.Equal(1, start.animStar3.CurrentFrame);

        start.UpdateStageDetails("Stage2"); // never played
        // A stage that was never played shows 0m, disables the distance record box, and leaves
        // star 1 on frame 0.
        Assert.Equal("0m", start.textDistance.text);
        Assert.False(start.recordBoxDistance.enabled);
        Assert.Equal(0, start.animStar1.CurrentFrame);
        Assert.Equal(1, start.difficulty.CurrentFrame);

        var boss = Screen<ScreenStageStartBoss>();
        boss.UpdateStageDetails("Boss1");
        Assert.Equal("Desert Fortress", boss.textStageName.text);
        Assert.Equal(2, boss.difficulty.CurrentFrame);

        var challenge = Screen<ScreenStageStartChallenge>();
        challenge.UpdateStageDetails("Challenge1");
        Assert.Equal("Moon Run", challenge.textStageName.text);
        Assert.Equal("Tries", challenge.textRetries.text);
        Assert.Equal("0m", challenge.textDistanceValue.text);
    }

    [Fact]
    public void StageStartFollowsLocalizationReloadOnlyWhileShown()
    {
        Scene();
        var start = Screen<ScreenStageStart>();
        start.UpdateStageDetails("Stage1");
        start.ShowMenu();
        start.textStageName.text = "";
        // The screen joined the private static reload delegate when it was shown, so invoking the
        // delegate refills the name cleared above.
        var reload = (Action<LocalizationReloaded>)Field(typeof(Localization), null, "_reloadCallbacks");
        reload(new LocalizationReloaded());
        Assert.Equal("Green Hills", start.textStageName.text);
        start.HideMenu();
        // Hiding unsubscribes the screen and the delegate becomes null again, so the screen was
        // its only subscriber.
        Assert.Null(Field(typeof(Localization), null, "_reloadCallbacks"));
    }

    [Fact]
    public void ChallengeDescriptionBreaksLinesOnlyInTurkish()
    {
        Scene();
        var challenge = Screen<ScreenStageStartChallenge>();
        challenge.UpdateStageDetails("A#B"); // no text: the key reads as itself
        Assert.Equal("A#B_DESC", challenge.textDescription.text);
        LanguageHelper.isTurkish = true;
        // In Turkish the # in the key becomes a line break; the finally block resets the global
        // flag.
        try { challenge.UpdateStageDetails("C#D"); }
        finally { LanguageHelper.isTurkish = false; }
        Assert.Equal("C\nD_DESC", challenge.textDescription.text);
    }

    [Fact]
    public void StarRulesUseMedalDistanceAndCrashes()
    {
        var info = new StageInfo { MedalDistance = 800, MedalCrashCount = 1 };
        var record = new Statistics.StageRecord { distance = 800, crashes = 2, bestProgress = 100 };
        // Star 0 compares distance with MedalDistance: 800 against 800 passes, and 799 fails
        // further down.
        Assert.True(info.GetBeatStarRequirement(record, 0));
        // Star 1 compares crashes with MedalCrashCount: 2 against a limit of 1 fails, and 1
        // passes.
        Assert.False(info.GetBeatStarRequirement(record, 1));
        // The progress rule for star 1 fails at 2 crashes even with bestProgress 100, and passes
        // once crashes drop to 1.
        Assert.False(info.GetBeatStarProgressRequirement(record, 1));
        record.crashes = 1;
        Assert.True(info.GetBeatStarRequirement(record, 1));
        Assert.True(info.GetBeatStarProgressRequirement(record, 1));
        record.distance = 799;
        record.bestProgress = 99;
        Assert.False(info.GetBeatStarRequirement(record, 0));
        Assert.False(info.GetBeatStarProgressRequirement(record, 0));

        Scene(); // Statistics stores the stars a record earns
        // A run of 1100m with 0 crashes and the last argument true earns only the first star, 100m
        // short of the medal.
        Statistics.Instance.SetStageStats("Stage2", 1100, 0, 1, true); // medal 1200
        record = GameRoot.GetPlayerData().GetStageRecord("Stage2");
        Assert.True(record.earnedFirstStar);
        Assert.False(record.earnedSecondStar || record.earnedThirdStar);
        // A run of 1200m reaches the medal and adds the second star, but 3 crashes exceed the
        // limit of 2, so there is no third star.
        Statistics.Instance.SetStageStats("Stage2", 1200, 3, 1, false); // crash limit 2
        record = GameRoot.GetPlayerData().GetStageRecord("Stage2");
        Assert.True(record.earnedFirstStar && record.earnedSecondStar);
        Assert.False(record.earnedThirdStar);
    }

    [Fact]
    public void StageFinishedRemovesTheStageAndPlaysMusic()
    {
        Scene();
        var recorder = TestScene.Add<SignalsTests.Recorder>();
        StageManager.Manager.LoadStage("Stage1");
        // Showing the finished screen removes the loaded stage's root and dispatches
        // StageFinishedPlayMusic, which the recorder hears.
        Screen<ScreenStageFinished>().ShowMenu();
        Assert.Null(GameObject.Find("Stage1Root"));
        Assert.Contains(recorder.Heard, m => m is StageFinishedPlayMusic);
    }

    [Fact]
    public void ScreensShowTheNewRecordOfAReplayedStage()
    {
        Scene();
        var finished = Screen<ScreenStageFinished>();
        var start = Screen<ScreenStageStart>();
        Statistics.Instance.SetStageStats("Stage2", 500, 3, 1, false);
        finished.UpdateStageDetails("Stage2");
        start.UpdateStageDetails("Stage2");
        // This replay beats the 500m, 3-crash run, and both screens, updated again, show the new
        // record.
        Statistics.Instance.SetStageStats("Stage2", 1300, 1, 1, true);
        finished.UpdateStageDetails("Stage2");
        start.UpdateStageDetails("Stage2");
        Assert.Equal("1300m", finished.textDistance.text);
        Assert.Equal("1", finished.textCrashes.text);
        Assert.True(finished.recordBoxDistance.enabled);
        Assert.Equal("1300m", start.textDistance.text);
    }

    [Fact]
    public void StatsScreenUpdatesTheLayoutWithoutRandomPlacement()
    {
        Scene();
        DynamicDecoration.UpdateSettings heard = null;
        Action<DynamicDecoration.UpdateSettings> listener = s => heard = s;
        // The listener is removed in the finally block so the static event keeps no reference to
        // it. If no update fires, heard stays null and the check below throws.
        DynamicDecoration._updateDynamicSettings += listener;
        try { Screen<ScreenStats>().ShowMenu(); }
        finally { DynamicDecoration._updateDynamicSettings -= listener; }
        Assert.False(heard._randomPositionAndRotation);
    }

    [Fact]
    public void WheelOfFortuneFlipsButtonsAndIsRemovedOnHide()
    {
        Scene();
        var wheel = Screen<ScreenWheelOfFortune>();
        Assert.False(wheel.coinPrize.activeSelf);
        Assert.False(wheel.openEffectParticles.gameObject.activeSelf);
        wheel.ShowMenu();
        Assert.True(wheel.openButton.activeSelf);
        Assert.False(wheel.okButton.activeSelf);
        Host.Frame();
        Assert.True((float)Field(typeof(ScreenWheelOfFortune), wheel, "openTimer") < 1.1f);
        wheel.boltPrize.SetActive(true);
        // Hiding deactivates the shown prize and destroys the screen object.
        wheel.HideMenu();
        Assert.False(wheel.boltPrize.activeSelf);
        Assert.True(wheel == null);
    }
}
