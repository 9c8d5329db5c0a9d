/*
 * Tests the shop against the payment service. Two tests read the output of one first start of the
 * player, run with a development flag as a separate process that is started once through a Lazy
 * and shared by both. The other tests build the player's scene in this process and advance frames
 * with Host. They then dispatch shop signals or send messages to the shop screen, and check coin
 * totals, recorded signals and counts of log lines.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using RENROREX.Signals;
using UnityEngine;
using Xunit;

public class ShopTests
{
    /// <summary>A first start of the player, in a development build, in a process of its own.</summary>
    static readonly Lazy<string> FirstStart = new Lazy<string>(() =>
    {
        // Deleting the saved prefs in the child's working folder makes it start as a first start.
        // The folder name is fixed, so reruns reuse it.
        string dir = Path.Combine(Path.GetTempPath(), "shop-first-start");
        Directory.CreateDirectory(dir);
        File.Delete(Path.Combine(dir, "PlayerPrefs.txt"));
        var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Player.exe") + "\" -development")
        { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
        using (Process player = Process.Start(start))
        {
            // Two frames and then quit are sent on standard input, which is then closed. The
            // output is read to the end before WaitForExit, so the child cannot stall on a full
            // output pipe.
            player.StandardInput.Write("frames 2\nquit\n");
            player.StandardInput.Close();
            string output = player.StandardOutput.ReadToEnd();
            player.WaitForExit();
            return output;
        }
    });

    /// <summary>
    /// Simulates closing and reopening the app. Quit and Reset clear the scene, the scene is
    /// rebuilt, and one frame runs its start-up before the caller checks anything.
    /// </summary>
    static void Restart()
    {
        Host.Quit();
        Host.Reset();
        Player.BuildScene();
        Host.Frame();
    }

    [Fact]
    public void AStartSignsInOnce()
    {
        string output = FirstStart.Value;
        Assert.Contains("Login is done", output);
        // The first and last index are equal only when the text occurs once, and Contains has
        // already ruled out zero.
        Assert.Equal(output.IndexOf("Login is done"), output.LastIndexOf("Login is done"));
        Assert.Matches("user id: \\S", output);
    }

    [Fact]
    public void SignedInTheShopStartsBillingAndFetchesTheWallet()
    {
        string output = FirstStart.Value;
        // Sign-in has to be logged before the shop reports it is initialised.
        Assert.True(output.IndexOf("user id:") < output.IndexOf("INITIALISED SHOP"));
        Assert.Contains("Fetch diff = 0", output);
        Assert.DoesNotContain("onInitializeError", output);
    }

    [Fact]
    public void WalletMoneyPaysOnceAndNotAgainAfterARestart()
    {
        TestScene.Fresh();
        Player.BuildScene();
        Host.Frame();
        // The next purchase is paid, so buying bundle2 leaves a saved purchase that a later start
        // consumes.
        SdkServicesTests._milenor_payment_test_pay_next_purchase();
        MilenorPayment.PurchaseRequest("bundle2");
        PlayerData data = GameRoot.GetPlayerData();
        int coins = data.Coins;

        Restart(); // the saved purchase is consumed: one unit of money in the wallet
        Assert.Equal(coins + Root.COINS_COMMON_4 + Root.COINS_BRANDED_4, data.Coins);
        Restart();
        // The total after the second restart is unchanged, so the voucher pays only once. For
        // example, 100 coins become 100 plus the two _4 amounts and stay there.
        Assert.Equal(coins + Root.COINS_COMMON_4 + Root.COINS_BRANDED_4, data.Coins);
        Assert.Equal(Root._consumedCommonCoin, RENROREX.Misc.DefaultSave.GetSaveValue<long>("CONSUMED_COMMON_COIN")); // what a new process reads
    }

    [Fact]
    public void ADestroyedShopNoLongerHearsBilling()
    {
        TestScene.Fresh(development: true);
        Player.BuildScene();
        Host.Frame();
        // Each run captures one billing start and one purchase. Running it before and after
        // destroying ScreenShop shows how many of the log lines came from the shop's own handlers.
        Func<string> billing = () => TestScene.Capture(() => { MilenorPayment.BillingRequest(); MilenorPayment.PurchaseRequest("coins1"); });
        string before = billing();
        UnityEngine.Object.Destroy(GameObject.Find("ScreenShop"));
        string after = billing();

        Assert.Equal(Count(before, "INITIALISED SHOP") - 2, Count(after, "INITIALISED SHOP")); // analytics' and billing's
        Assert.Equal(Count(before, "onPurchaseProgress") - 1, Count(after, "onPurchaseProgress"));
    }

    static int Count(string log, string line)
    {
        // Counts lines that contain the text, not occurrences. Two matches on one line count once.
        return log.Split('\n').Count(l => l.Contains(line));
    }

    [Fact]
    public void ABoughtItemAddsItsCoinsAndEndsTheBuy()
    {
        TestScene.Fresh();
        Player.BuildScene();
        var heard = TestScene.Add<SignalsTests.Recorder>();
        PlayerData data = GameRoot.GetPlayerData();
        int coins = data.Coins;

        // Dispatching ShopBuySuccess on the global shop signal credits bundle1's _3 coin amounts
        // and sends ShopBuyEnded, which the Recorder in the scene hears.
        BubbleChain.global.GetSignal<BubbleSignal>(BubbleSettings.SHOP_SIGNAL).Dispatch(new ShopBuySuccess("bundle1", "V1", "R1"));

        Assert.Equal(coins + Root.COINS_COMMON_3 + Root.COINS_BRANDED_3, data.Coins);
        Assert.Contains(heard.Heard, m => m is ShopBuyEnded);
    }

    [Fact]
    public void AnItemTheShopDoesNotSellAddsNothingButStillEndsTheBuy()
    {
        TestScene.Fresh();
        Player.BuildScene();
        var heard = TestScene.Add<SignalsTests.Recorder>();
        PlayerData data = GameRoot.GetPlayerData();
        int coins = data.Coins, doublers = data.CoinDoublerCount;

        // An id the shop does not sell, with null extra fields, changes neither coins nor coin
        // doublers, but the buy is still ended.
        BubbleChain.global.GetSignal<BubbleSignal>(BubbleSettings.SHOP_SIGNAL).Dispatch(new ShopBuySuccess("gems", null, null));

        Assert.Equal(coins, data.Coins);
        Assert.Equal(doublers, data.CoinDoublerCount);
        Assert.Contains(heard.Heard, m => m is ShopBuyEnded);
    }

    [Fact]
    public void TheShopScreenShowsBoostsByRootAndTheTimerText()
    {
        TestScene.Fresh(development: true);
        Player.BuildScene();
        GameObject shop = GameObject.Find("ScreenShop");
        var screen = shop.GetComponent<ScreenShop>();
        Host.Frame();
        // The debug coins button is active after one frame in a development build.
        Assert.True(screen.debugCoinsButton.activeSelf);

        Root._boosts = true;
        shop.SendMessage("ShowMenu");
        // The item's visibility is read right after the first ShowMenu, before _boosts is turned
        // off again and the menu is rebuilt.
        bool shown = screen._buyItem4.activeSelf;
        Root._boosts = false;
        shop.SendMessage("ShowMenu");
        // UpdateRegen puts the given text into the timer label as it is.
        shop.SendMessage("UpdateRegen", "04:59");

        Assert.True(shown);
        Assert.False(screen._buyItem4.activeSelf);
        Assert.False(screen._collectCoinsButton.activeSelf);
        Assert.Equal("04:59", screen.m_etaTimerText.text);
    }
}
