using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using RENROREX.Misc;
using RENROREX.Signals;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

public class AchievementTests
{
    /// <summary>
    /// Added to the scene to record every message it receives, so tests can pick out
    /// AchievementCompleted or NotificationEvent by type.
    /// </summary>
    public class Heard : MonoBehaviour, IChainListener
    {
        public readonly List<object> Messages = new List<object>();
        public void Listen<T>(T message) { Messages.Add(message); }
    }

    /// <summary>The player's scene after its first frame: GameCenter has signed the player in.</summary>
    static AchievementManager PlayerScene()
    {
        // Capture keeps the start-up log out of the assertions, and the one Host.Frame runs the
        // first frame before AchievementManager.Instance is read.
        TestScene.Capture(() => { Player.BuildScene(); Host.Frame(); });
        return AchievementManager.Instance;
    }

    static AchievementItem[] Items()
    {
        // The children of AchievementContainer in transform order, each read as its
        // AchievementItem; items[0] is CatFound and the last is the fly-distance achievement.
        return GameObject.Find("AchievementContainer").transform.Cast<Transform>().Select(t => t.GetComponent<AchievementItem>()).ToArray();
    }

    /// <summary>
    /// Read from the injector on every access rather than kept, so after Host.Reset it comes from
    /// the injector again.
    /// </summary>
    static BubbleSignal Signal { get { return DefaultInjections.injector.GetInstance<BubbleSignal>(); } }

    [Fact]
    public void CompletedAchievementIsPostedAndSurvivesARestart()
    {
        TestScene.Fresh();
        var manager = PlayerScene();
        var heard = TestScene.Add<Heard>();

        string log = TestScene.Capture(() => manager.SendMessage("CompleteAchievement", "CatFound"));
        Assert.Contains("Posting CatFound achievement to Play Game Services", log);
        Assert.Equal(100, ((GameCenterStandIn)Social.Active).ReportedProgress["ach_cat_found"]);
        Assert.Equal("CatFound", heard.Messages.OfType<AchievementCompleted>().Single().CompletedAchievement.Name);
        // An unknown name is only logged as not linked; the test fails if it throws.
        Assert.Contains("NoSuch, not linked", TestScene.Capture(() => manager.CompleteAchievement("NoSuch")));
        var reward = new Dictionary<string, string> { { "rwd_cur", "bolts" }, { "rate", "1" }, { "promo", "p" }, { "gtype", "g" } };
        // An offerwall postback whose reward must, after the restart, leave ZPZJK achieved.
        TestScene.Capture(() => Signal.Dispatch(new MilenorPostback("offerwall", reward)));

        // Host.Reset drops in-memory state, so both achievements must come back from saved data,
        // while YetiFound, never completed, stays unachieved.
        Host.Reset();
        manager = PlayerScene();
        Assert.True(manager.Achievements["CatFound"].Achieved);
        Assert.True(manager.Achievements["ZPZJK"].Achieved);
        Assert.False(manager.Achievements["YetiFound"].Achieved);
    }

    [Fact]
    public void ListShowsOneItemPerAchievementWithTargetsInItsTexts()
    {
        TestScene.Fresh();
        var manager = PlayerScene();
        var heard = TestScene.Add<Heard>();
        TestScene.Capture(() => manager.CompleteAchievement("CatFound"));

        // Called twice: the item count must still equal the achievement count, so a second refresh
        // adds no items.
        manager.SendMessage("UpdateUIItems");
        manager.SendMessage("UpdateUIItems");

        var items = Items();
        Assert.Equal(manager.Achievements.Count, items.Length);
        var fly = items.Last();
        // The target 1000 fills the description and also becomes the status text and the progress
        // bar's MaxClip.
        Assert.Equal("Fly 1000 meters", fly.descriptionLocale.GetComponent<TextMesh>().text);
        Assert.Equal("1000", fly.status.text);
        Assert.Equal(1000, fly.progressBar.MaxClip);
        Assert.Empty(heard.Messages.OfType<GUINavigation.NotificationEvent>()); // the grouped one is not achieved: no reward to claim
        Assert.NotNull(items[0].trophy.transform.Find("Particles")); // CatFound: achieved, reward not collected
        Assert.Null(items[1].trophy.transform.Find("Particles"));
    }

    /// <summary>
    /// Its local user is itself and always authenticated; every report calls back false and is
    /// counted, so retries can be seen.
    /// </summary>
    class FailingPlatform : ISocialPlatform, ILocalUser
    {
        public int Reports;
        public ILocalUser localUser { get { return this; } }
        public string id { get { return "player"; } }
        public bool authenticated { get { return true; } }
        public void Authenticate(Action<bool> callback) { callback(true); }
        public void ReportProgress(string achievementID, double progress, Action<bool> callback) { Reports++; callback(false); }
    }

    [Fact]
    public void FailedReportIsRetriedOnceOnTheNextUpdate()
    {
        TestScene.Fresh();
        var standIn = Social.Active;
        var platform = new FailingPlatform();
        Social.Active = platform;
        try
        {
            var manager = TestScene.Add<AchievementManager>();
            Host.Frame();
            // The login id matches FailingPlatform.id.
            Signal.Dispatch(new LoginEvent { user = new LoginEvent.UserInfo { id = "player" } });
            TestScene.Capture(() => manager.CompleteAchievement("CatFound"));
            Assert.Equal(1, platform.Reports);
            // Two frames bring the total to only two: the failed report is sent again once, not on
            // every frame.
            Host.Frame();
            Host.Frame();
            Assert.Equal(2, platform.Reports);
        }
        finally { Social.Active = standIn; }
    }

    [Fact]
    public void MummyEventIsTakenOnlyTheFirstTime()
    {
        TestScene.Fresh();
        TestScene.Add<CoinRegenerator>();
        TestScene.Add<AchievementManager>();
        Host.Frame();

        // The first pause unlocks MummyFound and leaves CoinTimer at 0; the second pause stores a
        // stamp.
        TestScene.Capture(() => Host.Pause(true));
        Assert.True(AchievementManager.Instance.Achievements["MummyFound"].Achieved);
        Assert.Equal(0L, DefaultSave.GetSaveValue<long>("CoinTimer")); // taken: the timer is not stored
        Host.Pause(true);
        Assert.NotEqual(0L, DefaultSave.GetSaveValue<long>("CoinTimer"));
    }

    [Fact]
    public void FixedTargetTextKeepsItsTextOnlyForItsOwnTarget()
    {
        TestScene.Fresh();
        var manager = PlayerScene();
        // The private static dictionary outlives the test, so its entry is removed in finally.
        var fixedTexts = (Dictionary<string, int>)typeof(AchievementItem).GetField("fixedTargetTexts", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        Func<string> flyText = () =>
        {
            manager.UpdateUIItems();
            return Items().Last().descriptionLocale.GetComponent<TextMesh>().text;
        };
        try
        {
            // Mapped to 1000, the fly target, the raw %d text is kept; mapped to 500, the text is
            // filled in as usual.
            fixedTexts["ACH_FLY_DESC"] = 1000;
            Assert.Equal("Fly %d meters", flyText());
            fixedTexts["ACH_FLY_DESC"] = 500;
            Assert.Equal("Fly 1000 meters", flyText());
        }
        finally { fixedTexts.Remove("ACH_FLY_DESC"); }
    }
}
