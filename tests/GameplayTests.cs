/*
 * Runs gameplay components in TestScene, advances them with Host.Frame directly or through Frames,
 * and then checks the result. The checks read captured log text, PlayerPrefs, coin totals,
 * Time.timeScale, and component references that compare equal to null once their object is
 * destroyed. The Settings tests start Settings twice, or after seeding PlayerPrefs, because the
 * amount it awards depends on versions stored earlier.
 */
using Leaderboards;
using RENROREX.Signals;
using UnityEngine;
using Xunit;

public class GameplayTests
{
    /// <summary>
    /// Runs no frames when n is zero or negative.
    /// </summary>
    static void Frames(int n) { for (; n > 0; n--) Host.Frame(); }

    /// <summary>
    /// Returns the awarded coin count, a space, and then the log of one frame, so callers can check
    /// the amount with StartsWith and the messages with Contains. TestScene.Fresh is left to the
    /// caller, so two calls in one test share stored PlayerPrefs.
    /// </summary>
    static string StartSettings()
    {
        Host.Reset();
        var settings = TestScene.Add<Settings>();
        string log = TestScene.Capture(() => Host.Frame()); // then killed: no quit saves PlayerPrefs
        return settings.AwardedCoinsWhenUpdating + " " + log;
    }

    [Fact]
    public void SettingsPayTheUpgradeOnceAndDispatchChanges()
    {
        TestScene.Fresh();
        // AllMessages lets the SoftUpdate_3 message reach the captured log, and the finally block
        // restores the quieter mode even when an assertion fails.
        Milenor.Debug.CurrentDebugMode = Milenor.Debug.DebugMode.AllMessages;
        try
        {
            Assert.Contains("SoftUpdate_3", StartSettings());
            Assert.Equal(3999, Collectables.Coins);
            // The second start pays 0 and the total stays at 3999, so the upgrade is paid once.
            Assert.StartsWith("0 ", StartSettings());
            Assert.Equal(3999, Collectables.Coins);
        }
        finally { Milenor.Debug.CurrentDebugMode = Milenor.Debug.DebugMode.ErrorsAndWarningsOnly; }

        var second = TestScene.Add<Settings>();
        // A second Settings added while one exists does not survive, so its reference compares
        // equal to null.
        Assert.True(second == null);
        var recorder = TestScene.Add<SignalsTests.Recorder>();
        Host.Frame();
        Assert.Contains(recorder.Heard, m => m is SettingsChanged);
    }

    [Fact]
    public void SettingsVersionChangeAloneAwardsTwoThousand()
    {
        TestScene.Fresh();
        // With soft launch version 3 and settings version 7 already stored, the start pays 2000
        // and writes settings version 8.
        PlayerPrefs.SetInt("SOFT_LAUNCH_VERSION", 3);
        PlayerPrefs.SetInt("SETTINGS_VERSION", 7);
        PlayerPrefs.Save();
        Assert.StartsWith("2000 ", StartSettings());
        Assert.Equal(2000, Collectables.Coins);
        Assert.Equal(8, PlayerPrefs.GetInt("SETTINGS_VERSION"));
    }

    /// <summary>
    /// Builds a fresh scene with a FlyController, an overlay carrying a SpriteRenderer, and a zone,
    /// then runs one frame so they start before the test drives the zone.
    /// </summary>
    static SlowDownZone Zone(out SlowMotionOverlay overlay)
    {
        TestScene.Fresh();
        TestScene.Add<FlyController>();
        overlay = TestScene.Add<SlowMotionOverlay>();
        overlay.gameObject.AddComponent<SpriteRenderer>();
        var zone = TestScene.Add<SlowDownZone>();
        Host.Frame();
        return zone;
    }

    [Fact]
    public void SlowDownZoneEndsByRemovingItselfAndTheOverlay()
    {
        SlowMotionOverlay overlay;
        var zone = Zone(out overlay);
        string log = TestScene.Capture(() =>
        {
            // Dispatching ResolutionChanged on the stage signal produces the resolution log line
            // asserted below.
            BubbleChain.global.GetSignal<BubbleSignal>(BubbleSettings.STAGE_SIGNAL).Dispatch(new ResolutionChanged());
            zone.SendMessage("TriggerActivate");
            Frames(30);
            // timeScale is forced to 0.5 before deactivation, so the final check shows that the
            // ending restores it to 1.
            Time.timeScale = 0.5f;
            zone.SendMessage("TriggerDeactivate");
            Frames(300);
        });
        Assert.Contains("Plane fits its slow motion to the new resolution", log);
        Assert.Contains("Plane decelerates", log);
        Assert.True(zone == null && overlay == null);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void SlowDownAmountFallsToItsFloorRisesWhileActiveAndReturnsToOneAfterTheEnd()
    {
        SlowMotionOverlay overlay;
        var zone = Zone(out overlay);
        Frames(100);            // idle: falls to 0.3
        zone.TriggerActivate();
        Frames(200);            // active: rises above 1
        zone.TriggerDeactivate();
        Host.Frame();
        // When the zone is deactivated while the amount is above 1, it is gone after a single
        // frame.
        Assert.True(zone == null);

        zone = Zone(out overlay);
        Frames(300);            // idle: held at 0.3, not below
        zone.TriggerDeactivate();
        // At 0.2 a second, climbing from 0.3 to 1 takes 3.5 seconds, which ends between the 100th
        // and 110th frames, hence the two checks.
        Frames(100);            // ended: rises 0.2 a second
        Assert.False(zone == null);
        Frames(10);
        Assert.True(zone == null);
    }

    [Fact]
    public void OverlayShowsTheHudPlaysItsSoundsAndFades()
    {
        TestScene.Fresh();
        var element = new GameObject("element");
        element.transform.SetParent(GameRoot.GetGameHUD().transform);
        element.SetActive(false);
        var overlay = TestScene.Add<SlowMotionOverlay>();
        var sprite = overlay.gameObject.AddComponent<SpriteRenderer>();
        overlay.enterSound = new AudioClip();
        overlay.exitSound = new AudioClip();
        // DestroyEffect leaves the sprite white and fully transparent before the overlay is shown.
        overlay.DestroyEffect();
        Assert.Equal(new Color(1, 1, 1, 0), sprite.color);

        overlay.Activate();
        Frames(10);
        Assert.True(element.activeSelf);
        Assert.Equal(5f, sprite.color.a, 3);

        overlay.DeActivate();
        Assert.False(element.activeSelf);
        Assert.True(overlay == null);
        // Both clips were played through the AudioSource of the object named SoundEffects, enter
        // before exit.
        Assert.Equal(new[] { overlay.enterSound, overlay.exitSound }, GameObject.Find("SoundEffects").GetComponent<AudioSource>().PlayedClips);
    }

    [Fact]
    public void AvatarShowsThePackBackgroundAndTheFetchedAvatar()
    {
        TestScene.Fresh(development: true);
        var avatar = TestScene.Add<SocialAvatar>();
        var background = avatar.gameObject.AddComponent<SpriteRenderer>();
        avatar.avatarRenderer = new GameObject("avatarRenderer").AddComponent<SpriteRenderer>();
        avatar.randomBackgrounds = new[] { new Sprite(), new Sprite() };
        // The avatar address is the path of the test assembly, an existing local file, so this
        // fetch succeeds.
        var score = new LeaderboardScore("player-1", typeof(GameplayTests).Assembly.Location);

        avatar.SetScore(score, 1);
        Assert.Same(avatar.randomBackgrounds[1], background.sprite);
        Assert.Same(score.Avatar, avatar.avatarRenderer.sprite);

        string log = TestScene.Capture(() => avatar.SetScore(new LeaderboardScore("player-2", "https://avatars.invalid/2.png"), 0));
        Assert.Contains("Can't Fetch Avatar at Stats for id = 'player-2'", log);
        // A failed fetch is logged with the player id and leaves the previous avatar sprite in
        // place.
        Assert.Same(score.Avatar, avatar.avatarRenderer.sprite);
    }

    [Fact]
    public void ShakingObjectShakesOnceThenIsRemoved()
    {
        TestScene.Fresh();
        var shaker = TestScene.Add<ShakeTessaRotta>();
        // Fifteen frames in, exactly one iTween runs on the shaker's object.
        Frames(15);
        Assert.Equal(1, iTween.Count(shaker.gameObject));
        Frames(30); // the one-second shake is over
        Assert.True(shaker == null);
    }
}
