/*
 * Drives the SDK service wrappers one service per test. Each test hooks handlers onto static
 * events or passes callbacks, makes the requests, and checks right away the exact answers it
 * collected. This means every answer arrives before the request call returns. Tests that check
 * logging capture standard output while the action runs. The last test builds the player's scene,
 * quits, and checks that each service was torn down and that later requests fail or go unanswered.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class SdkServicesTests
{
    /// <summary>The billing stand-in's hook for tests: the next purchase is paid.</summary>
    [DllImport("libmilenor.so")]
    public static extern void _milenor_payment_test_pay_next_purchase();

    /// <summary>
    /// Runs the action with debug output set to all messages and returns what it wrote to standard
    /// output.
    /// </summary>
    static string Logged(Action action)
    {
        var previous = Milenor.Debug.CurrentDebugMode;
        // Raising the mode is what makes the wrappers' log lines appear in the captured text that
        // the tests search.
        Milenor.Debug.CurrentDebugMode = Milenor.Debug.DebugMode.AllMessages;
        // The finally restores the earlier mode even if the action throws, so one failing test
        // does not leave full logging on for the tests after it.
        try { return TestScene.Capture(action); }
        finally { Milenor.Debug.CurrentDebugMode = previous; }
    }

    // Handlers of earlier tests' shops stay on the payment events, so each test keeps its own answers apart.
    [Fact]
    public void BillingStartsAndFetchesTheWallet()
    {
        // Each answer goes into its own local variable, so a handler left over from an earlier
        // test cannot make this test pass or fail.
        string initialized = null, restore = null, wallet = null;
        MilenorPayment.ProcessInitializeSuccess += message => initialized = message;
        MilenorPayment.ProcessRestoreError += (status, message) => restore = status.ToString();
        MilenorPayment.ProcessFetchWalletSuccess += json => wallet = json;

        MilenorPayment.BillingRequest();
        MilenorPayment.FetchWalletRequest();

        Assert.Equal("Payments are enabled.", initialized);
        // Starting billing is expected to report a restore error, ERROR_RESTORE_PURCHASES, as part
        // of a normal start.
        Assert.Equal("ERROR_RESTORE_PURCHASES", restore);
        // The anchored pattern allows only an object holding one integer "money" key, such as
        // {"money":12}. A space, a sign or any second key fails it.
        Assert.Matches("^\\{\"money\":[0-9]+\\}$", wallet);
    }

    [Fact]
    public void UnpaidBillingRefusesPurchasesAndUnknownVouchers()
    {
        var errors = new List<string>();
        MilenorPayment.ProcessPurchaseError += (status, purchase) => errors.Add(status.ToString());
        MilenorPayment.ProcessConsumeVoucherError += (status, message) => errors.Add(status.ToString());
        MilenorPayment.BillingRequest();
        // The saved purchases are counted before the refused purchase. The last assert then shows
        // that a failed purchase saves nothing, whatever earlier tests left saved.
        int saved = MilenorPayment.GetSavedPurchases().Count;

        MilenorPayment.PurchaseRequest("coins1");
        MilenorPayment.ConsumeRequest(new MilenorPayment.Purchase { transactionID = "no-such-voucher" });

        // Order matters here: the purchase error is heard first, then the voucher error, one
        // answer for each request.
        Assert.Equal(new[] { "ERROR_PURCHASE_FAILED", "ERROR_VOUCHER_NOT_FOUND" }, errors);
        Assert.Equal(saved, MilenorPayment.GetSavedPurchases().Count);
    }

    [Fact]
    public void APurchasePaidByTheTestsOwnCallLeavesAVoucherThatCreditsTheWallet()
    {
        var purchases = new List<string>();
        string consumed = null, wallet = null;
        MilenorPayment.ProcessPurchaseSuccess += purchase => purchases.Add("paid");
        MilenorPayment.ProcessPurchaseError += (status, purchase) => purchases.Add(status.ToString());
        MilenorPayment.AddBillingConsumeHandlerOnComplete(result => consumed = result);
        MilenorPayment.ProcessFetchWalletSuccess += json => wallet = json;
        MilenorPayment.BillingRequest();
        MilenorPayment.FetchWalletRequest();
        // The starting balance is read here so that the later check is relative. Earlier tests may
        // already have changed the wallet.
        long money = new F11pp.Dictionary(wallet).ObjectFromKey<long>("money");

        // Only the next purchase is paid. The first bundle1 request succeeds and the second one
        // right after it fails with ERROR_PURCHASE_FAILED.
        _milenor_payment_test_pay_next_purchase();
        MilenorPayment.PurchaseRequest("bundle1");
        MilenorPayment.PurchaseRequest("bundle1");
        // Single throws unless exactly one saved purchase is bundle1. Consuming it reports SUCCESS
        // to the completion handler and credits the wallet by one, for example 7 becomes 8 on the
        // next fetch.
        MilenorPayment.ConsumeRequest(MilenorPayment.GetSavedPurchases().Single(p => p.productID == "bundle1"));
        MilenorPayment.FetchWalletRequest();

        Assert.Equal(new[] { "paid", "ERROR_PURCHASE_FAILED" }, purchases);
        Assert.Equal("SUCCESS", consumed);
        Assert.Equal(money + 1, new F11pp.Dictionary(wallet).ObjectFromKey<long>("money"));
        Assert.Empty(MilenorPayment.GetSavedPurchases());
    }

    [Fact]
    public void AssetsLoadFromTheCdnFolderAndReportMissingOnesByName()
    {
        // The asset folder is named by the MILENOR_CDN environment variable, which is set before
        // Initialize runs.
        string cdn = Path.Combine(Path.GetTempPath(), "milenor-cdn-test");
        Directory.CreateDirectory(cdn);
        File.WriteAllText(Path.Combine(cdn, "intro.txt"), "hello");
        Environment.SetEnvironmentVariable("MILENOR_CDN", cdn);
        var heard = new List<string>();
        MilenorAssets.Initialize();

        // The progress callback gets finished files mapped to local paths, the names still
        // loading, and the total and current counts. The failure callback gets the error code with
        // the missing names.
        MilenorAssets.Load(new[] { "intro.txt", "gone.png" }, files => heard.Add("loaded"),
            (files, code) => heard.Add(code + " " + string.Join(",", files)),
            (done, loading, total, now) => heard.Add(File.ReadAllText(done["intro.txt"]) + " " + now + "/" + total + " " + string.Join(",", loading)));
        // The size reported for intro.txt is 5, the length of the "hello" written into it.
        MilenorAssets.LoadMetadata(new[] { "intro.txt" }, infos => heard.Add(infos["intro.txt"].Name + " " + infos["intro.txt"].Size), (files, code) => heard.Add("no metadata"));

        // The expected progress line shows both counts at 5 while gone.png is still loading. Then
        // gone.png fails with 404. "loaded" never appears, so the success callback does not run
        // when any file is missing.
        Assert.Equal(new[] { "hello 5/5 gone.png", "404 gone.png", "intro.txt 5" }, heard);
    }

    [Fact]
    public void ChannelIsShownThenClosedAndAnEmptyUrlFails()
    {
        // A fresh scene holding a MilenorChannel component is needed before the static channel
        // calls. The handlers are removed in finally so they do not hear later tests.
        TestScene.Fresh();
        TestScene.Add<MilenorChannel>();
        var heard = new List<string>();
        MilenorChannel.EventHandler shown = () => heard.Add("shown"), closed = () => heard.Add("closed"), failed = () => heard.Add("error");
        MilenorChannel.Shown += shown;
        MilenorChannel.Closed += closed;
        MilenorChannel.LoadingError += failed;
        try
        {
            MilenorChannel.PlayVideoById("news", "intro");
            MilenorChannel.CloseChannelView();
            // The second close adds no second "closed", and loading an empty URL raises
            // LoadingError instead of Shown.
            MilenorChannel.CloseChannelView();
            MilenorChannel.LoadChannelViewWithUrl("");
        }
        finally { MilenorChannel.Shown -= shown; MilenorChannel.Closed -= closed; MilenorChannel.LoadingError -= failed; }

        Assert.Equal(new[] { "shown", "closed", "error" }, heard);
    }

    [Fact]
    public void GameEventsAndTrackingReachAnalytics()
    {
        string output = Logged(() =>
        {
            // The expected log text shows how events are formatted: the event name, then quoted
            // key/value pairs, with the number 3 written as "3". The ads status joins its networks
            // with commas.
            EventManager.Send(new GACustomEvent("LEVEL_UP", "common", "level", 3, null), true);
            GameTracking.Instance().SendNewAdsStatus(new[] { "a", "b" });
            MilenorAppTrack.SetParamsAndInitialise("1", "client", "app://");
            MilenorAppTrack.Sale("0.99");
        });

        Assert.Contains("value=LEVEL_UP,\"category\"=\"common\",\"key\"=\"level\",\"value\"=\"3\"", output);
        Assert.Contains("value=AdsStatus,\"networks\"=\"a,b\"", output);
        Assert.Contains("MilenorAppTrack - sale called", output);
    }

    [Fact]
    public void NotificationsRegisterAndUnregister()
    {
        var heard = new List<string>();
        MilenorNotificationService.RegisterSuccess += () => heard.Add("registered");
        MilenorNotificationService.UnregisterSuccess += () => heard.Add("unregistered");

        // A device token is given through Initialize before registering. Register and unregister
        // each fire their own event once.
        MilenorNotificationService.Initialize("device-token");
        MilenorNotificationService.RegisterDevice();
        MilenorNotificationService.UnregisterDevice();

        Assert.Equal(new[] { "registered", "unregistered" }, heard);
    }

    [Fact]
    public void SharingAndAppRequestsFailWithTheirService()
    {
        var heard = new List<string>();
        MilenorSocialManager.ErrorHandler error = (e, service) => heard.Add(e + " " + service);
        // Each request is expected to fail with FAILED plus the service it was sent to. Neither
        // success callback runs.
        MilenorSocialManager.Share(new SharingRequest { link = "https://example.invalid/" }, SocialService.Facebook, (post, service) => heard.Add("shared"), error);
        MilenorSocialManager.SendAppRequest(new AppRequest { userIds = new[] { "1", "2" } }, SocialService.KakaoTalk, service => heard.Add("sent"), error);

        Assert.Equal(new[] { "FAILED Facebook", "FAILED KakaoTalk" }, heard);
    }

    [Fact]
    public void AgeGenderQueryIsCancelled()
    {
        var heard = new List<string>();
        // Showing the query gets a cancel at once. The completion callback never runs.
        MilenorAgeGenderQuery.Show(true, "Age?", (age, dob, gender) => heard.Add("completed"), () => heard.Add("cancelled"));
        Assert.Equal(new[] { "cancelled" }, heard);
    }

    [Fact]
    public void AnActorIsCreatedThenDeletedOnce()
    {
        var actor = new MilenorActorProxy();
        var heard = new List<string>();
        actor.OnActorCreated += a => heard.Add("created " + a.Descriptor.milenorActorInternalHandle);
        actor.OnActorDeleted += a => heard.Add("deleted");
        actor.OnActorDeletionError += (a, e) => heard.Add(e.ToString());

        string output = TestScene.Capture(() =>
        {
            // The creation gives the descriptor a nonzero handle. The first delete succeeds, and
            // the second delete of the same actor reports the error Unspecified instead of a
            // second "deleted".
            new MilenorCreateActorRequest(actor, new Dictionary<string, MilenorActorProxy.Permission>()).Start();
            new MilenorDeleteActorRequest(actor).Start();
            new MilenorDeleteActorRequest(actor).Start();
        });

        Assert.Equal(new[] { "created " + actor.Descriptor.milenorActorInternalHandle, "deleted", "Unspecified" }, heard);
        Assert.NotEqual(0, actor.Descriptor.milenorActorInternalHandle);
        Assert.Contains("OnRemoteActorCreated called", output); // the requests heard their answers
        Assert.Contains("OnRemoteActorDeleted called", output);
    }

    [Fact]
    public void QuitCleansUpEachServiceOfThePlayersSceneOnce()
    {
        // A fresh scene holding the player's full scene, with billing started and notifications
        // set up with a token, is what Quit has to tear down.
        TestScene.Fresh();
        Player.BuildScene();
        var heard = new List<string>();
        MilenorPayment.ProcessFetchWalletError += (status, message) => heard.Add(status.ToString());
        MilenorNotificationService.RegisterSuccess += () => heard.Add("registered");
        MilenorPayment.BillingRequest();
        MilenorNotificationService.Initialize("token");

        // Host.Quit runs inside Logged, so each service's teardown log lines are captured and
        // checked for exceptions.
        string output = Logged(Host.Quit);
        MilenorPayment.FetchWalletRequest();
        MilenorNotificationService.RegisterDevice();

        Assert.DoesNotContain("[Exception]", output);
        foreach (string line in new[] { "MilenorAssets - destroy", "MilenorAppTrack - destroy", "MilenorMessaging - cleanup", "MilenorEvent - destroy" })
            Assert.Contains(line, output);
        // Exactly one channel destroy line is allowed, so a service torn down twice would fail
        // here.
        Assert.Single(Regex.Matches(output, "MilenorChannel - destroy"));
        Assert.False(MilenorEvent.IsAvailable());
        Assert.Equal(new[] { "ERROR_NOT_INITIALIZED" }, heard); // payments destroyed, the notification callbacks gone
    }
}
