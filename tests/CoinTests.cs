/*
 * Tests coin regeneration and the coin magnet. Resume backdates the CoinTimer stamp and unpauses
 * the host. CoinRegenerator then credits one coin per whole four hours away, carries leftover
 * seconds in the stamp, caps coins at 500 and posts notifications. Pausing stores the current time
 * unless a Mummy unlock is taken. The magnet tests check the magnet's start point and level,
 * ReturnCoin, and UIController's pause and resume.
 */
using System;
using RENROREX.Misc;
using RENROREX.Signals;
using UnityEngine;
using Xunit;

public class CoinTests
{
    /// <summary>
    /// Marks every AchievementUnlockEvent it hears as taken, so a pause runs as if the Mummy unlock
    /// were taken.
    /// </summary>
    public class MummyTaker : MonoBehaviour, IChainListener
    {
        public void Listen<T>(T message) { var u = message as AchievementUnlockEvent; if (u != null) u.Taken = true; }
    }

    /// <summary>
    /// Seconds since the Unix epoch, the unit CoinTimer is stored in.
    /// </summary>
    static long Now { get { return DateTime.Now.ToUnixTimestamp(); } }

    /// <summary>
    /// Sets the coins, stores a stamp secondsAway in the past, unpauses, and returns the captured
    /// log.
    /// </summary>
    static string Resume(int coins, long secondsAway)
    {
        GameRoot.GetPlayerData().ModifyCoinCount(coins, false);
        DefaultSave.SaveValue("CoinTimer", Now - secondsAway);
        return TestScene.Capture(() => Host.Pause(false));
    }

    [Fact]
    public void ResumeCreditsOneCoinPerFourHoursAway()
    {
        TestScene.Fresh();
        TestScene.Add<CoinRegenerator>();

        // 9 hours is 32400 s, which holds two whole 14400 s steps, so 2 coins.
        string log = Resume(0, 9 * 3600);

        Assert.Equal(2, Collectables.Coins);
        Assert.Contains("Gained coins: 2", log);
        Assert.Contains("Notification: CoinIcon", log);
        Assert.Contains("Notification: Old Bear\nhas 2\nBolts for you!", log);
        // The range allows for a second or two passing while the test runs.
        Assert.InRange(Now - DefaultSave.GetSaveValue<long>("CoinTimer"), 3600, 3602); // carried seconds: 9 h less two 4 h steps
    }

    [Fact]
    public void ReachingTheCapCreditsOnlyTheRoomLeftAndSwitchesMagnetsOff()
    {
        // Development mode, as in the other tests that read Collectables' magnet log lines.
        TestScene.Fresh(development: true);
        TestScene.Add<CoinRegenerator>();
        var coin = TestScene.Add<Collectables>();
        coin.CoinMagnetActivate(true);

        // With 499 coins and two steps due, only 1 coin fits under the cap of 500; reaching it
        // turns the magnet off and posts the no-room notification.
        string log = Resume(499, 9 * 3600);
        Assert.Equal(500, Collectables.Coins);
        Assert.Contains("Collectables: magnet off", log);
        Assert.Contains("Notification: Old Bear doesn't have more room for your Bolts!", log);

        // At the cap, 9 hours away credits nothing, and the stamp stays exactly as stored.
        long stamp = Now - 9 * 3600;
        DefaultSave.SaveValue("CoinTimer", stamp);
        Assert.DoesNotContain("Gained coins", TestScene.Capture(() => Host.Pause(false)));
        Assert.Equal(500, Collectables.Coins);
        Assert.Equal(stamp, DefaultSave.GetSaveValue<long>("CoinTimer"));
    }

    [Fact]
    public void UnderFourHoursNothingIsCreditedAndTheStampStays()
    {
        TestScene.Fresh();
        TestScene.Add<CoinRegenerator>();

        // 5 seconds short of one step: no coins, no notification, and the stamp keeps its age.
        string log = Resume(10, 4 * 3600 - 5);
        Assert.Contains("Gained coins: 0", log);
        Assert.DoesNotContain("Notification", log);
        Assert.Equal(10, Collectables.Coins);
        Assert.InRange(Now - DefaultSave.GetSaveValue<long>("CoinTimer"), 4 * 3600 - 5, 4 * 3600 - 3);

        Host.Pause(true); // stores now
        Assert.InRange(Now - DefaultSave.GetSaveValue<long>("CoinTimer"), 0, 1);
        // After the taken pause and Host.Quit the value must still be 5, so neither stored a
        // stamp.
        DefaultSave.SaveValue("CoinTimer", 5L);
        TestScene.Add<MummyTaker>();
        Host.Pause(true); // a taken Mummy unlock stores nothing
        Host.Quit();
        Assert.Equal(5L, DefaultSave.GetSaveValue<long>("CoinTimer"));
    }

    [Fact]
    public void MagnetStartsOnceLeftOfTheCoinAndReturnedCoinIsCollectable()
    {
        TestScene.Fresh(development: true);
        var coin = TestScene.Add<Collectables>();
        var collider = coin.gameObject.AddComponent<Collider2D>();
        collider.enabled = false;
        coin.IsCollected = true;
        coin.transform.position = new Vector3(100, 0, 0);
        // Static and shared with later tests, so it is set back to 0 at the end.
        Planes.CurrentPlaneLevel = 2;

        Assert.Contains("magnet on, level 4, from x 75", TestScene.Capture(() => coin.CoinMagnetActivate(1)));
        coin.transform.position = new Vector3(300, 0, 0);
        // The coin moved to 300 still logs x 75: the start point set by the first activation is
        // kept.
        Assert.Contains("magnet on, level 4, from x 75", TestScene.Capture(() => coin.CoinMagnetActivate(3)));
        Assert.Contains("magnet off", TestScene.Capture(() => coin.CoinMagnetActivate(false)));

        // The coin was marked collected with its collider off; ReturnCoin must undo both.
        coin.ReturnCoin();
        Assert.False(coin.IsCollected);
        Assert.True(collider.enabled);
        Planes.CurrentPlaneLevel = 0;
    }

    [Fact]
    public void PauseKeepsTheMagnetOffAndResumeTurnsItBackOn()
    {
        TestScene.Fresh(development: true);
        var coin = TestScene.Add<Collectables>();
        var ui = TestScene.Add<UIController>();
        coin.CoinMagnetActivate(true);

        // While paused with timeScale 0, asking for the magnet still logs off; unpausing turns it
        // on and restores timeScale 1.
        Assert.Contains("magnet off", TestScene.Capture(ui.PauseGame));
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("magnet off", TestScene.Capture(() => coin.CoinMagnetActivate(true)));
        Assert.Contains("magnet on", TestScene.Capture(ui.UnpauseGame));
        Assert.Equal(1, Time.timeScale);
    }
}
