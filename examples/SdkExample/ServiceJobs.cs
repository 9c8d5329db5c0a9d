// Jobs of the SDK example: payments, assets, channel, tracking, analytics, notifications, sharing, age-gender, actors.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Maps job names for payments, assets, channel, tracking, notifications, sharing, age-gender and
/// actors to handlers that call the SDK and print the answers.
/// </summary>
static class ServiceJobs
{
    /// <summary>
    /// Called after CoreJobs.Register, so a name used in both would keep this class's handler.
    /// </summary>
    public static void Register(Dictionary<string, Action<string[]>> jobs)
    {
        jobs["pay"] = Pay;
        jobs["assets"] = Assets;
        jobs["channel"] = Channel;
        jobs["track"] = Track;
        jobs["notify"] = Notify;
        jobs["share"] = Share;
        jobs["agegender"] = values => MilenorAgeGenderQuery.Show(true, Program.Arg(values, 0, "Your age?"),
            (age, dob, gender) => Console.WriteLine("age-gender: " + age + " " + dob + " " + gender), () => Console.WriteLine("age-gender: cancelled"));
        jobs["actor"] = Actor;

        // Pay's requests take no callbacks, so these subscriptions are what print billing, wallet
        // and purchase results.
        MilenorPayment.ProcessInitializeSuccess += message => Console.WriteLine("payment initialized: " + message);
        MilenorPayment.ProcessInitializeError += (status, message) => Console.WriteLine("payment initialize error: " + status + " " + message);
        MilenorPayment.ProcessRestoreError += (status, message) => Console.WriteLine("restore error: " + status + " " + message);
        MilenorPayment.ProcessFetchWalletSuccess += wallet => Console.WriteLine("wallet: " + wallet);
        MilenorPayment.ProcessFetchWalletError += (status, message) => Console.WriteLine("wallet error: " + status + " " + message);
        // A successful purchase prints only "paid"; the purchase object itself is not shown.
        MilenorPayment.ProcessPurchaseSuccess += purchase => Console.WriteLine("purchase: paid");
        MilenorPayment.ProcessPurchaseError += (status, purchase) => Console.WriteLine("purchase error: " + status);
        MilenorChannel.Shown += () => Console.WriteLine("channel: shown");
        MilenorChannel.Closed += () => Console.WriteLine("channel: closed");
        MilenorChannel.LoadingError += () => Console.WriteLine("channel: loading error");
        MilenorChannel.NewContentAvailable += count => Console.WriteLine("channel: new content " + count);
        MilenorNotificationService.RegisterSuccess += () => Console.WriteLine("notifications: registered");
        MilenorNotificationService.UnregisterSuccess += () => Console.WriteLine("notifications: unregistered");
    }

    /// <summary>pay PRODUCT [PRODUCT...]: billing start, the wallet, a purchase of each product, the saved purchases.</summary>
    static void Pay(string[] values)
    {
        MilenorPayment.BillingRequest();
        MilenorPayment.FetchWalletRequest();
        // DefaultIfEmpty makes one purchase of "coins1" when no product is named. "pay a b" makes
        // two purchases, one of a and one of b.
        foreach (string product in values.DefaultIfEmpty("coins1"))
            MilenorPayment.PurchaseRequest(product);
        // The count is read right after the requests are issued, so it shows what is saved at that
        // moment.
        Console.WriteLine("saved purchases: " + MilenorPayment.GetSavedPurchases().Count);
    }

    /// <summary>assets FILE [FILE...]: load from the folder $MILENOR_CDN, then the files' metadata and all metadata.</summary>
    static void Assets(string[] values)
    {
        // Initialize is called before Load and LoadMetadata in this job.
        MilenorAssets.Initialize();
        // The success printer shows the file map. The error printer shows the failed names with
        // the code. The progress printer shows the count done out of the total, the finished map
        // and the names still loading.
        MilenorAssets.Load(values, files => Console.WriteLine("assets loaded: " + Show(files)),
            (files, code) => Console.WriteLine("assets not loaded (" + code + "): " + string.Join(", ", files)),
            (done, loading, total, now) => Console.WriteLine("assets progress " + now + "/" + total + ": " + Show(done) + ", loading: " + string.Join(", ", loading)));
        // Formats each metadata entry as its key, size in bytes and hash. The same two handlers
        // serve both LoadMetadata calls below.
        MilenorAssets.LoadMetadataSuccessHandler metadata = infos => Console.WriteLine("metadata: " + string.Join(", ", infos.Select(i => i.Key + " " + i.Value.Size + " bytes, hash " + i.Value.Hash)));
        MilenorAssets.LoadMetadataErrorHandler error = (files, code) => Console.WriteLine("metadata error (" + code + "): " + string.Join(", ", files));
        MilenorAssets.LoadMetadata(values, metadata, error);
        // The overload without a file list asks for all metadata, after the request for the named
        // files.
        MilenorAssets.LoadMetadata(metadata, error);
    }

    /// <summary>channel CHANNEL VIDEO URL: open, play a video, load from the URL, each then closed; an empty URL fails.</summary>
    static void Channel(string[] values)
    {
        // Index 0 is used both as the channel to open and as the channel of the video. Each view
        // is closed before the next one opens.
        MilenorChannel.OpenChannelViewByChannelId(Program.Arg(values, 0, "news"));
        MilenorChannel.CloseChannelView();
        MilenorChannel.PlayVideoById(Program.Arg(values, 0, "news"), Program.Arg(values, 1, "intro"));
        MilenorChannel.CloseChannelView();
        MilenorChannel.LoadChannelViewWithUrl(Program.Arg(values, 2, "https://channel.invalid/"));
        MilenorChannel.CloseChannelView();
        // The empty URL is tried last and is not followed by a close.
        MilenorChannel.LoadChannelViewWithUrl("");
    }

    /// <summary>track EVENT [KEY=VALUE...]: app tracking calls and the event logged to analytics, plain and with parameters.</summary>
    static void Track(string[] values)
    {
        string name = Program.Arg(values, 0, "Started");
        MilenorAppTrack.SetParamsAndInitialise("1234", "example", "example://");
        MilenorAppTrack.Launch();
        // The progress value is the number of job arguments, so "track Started a=1" passes 2.
        MilenorAppTrack.PlayerProgress(values.Length);
        MilenorAppTrack.FreeFormat(name);
        MilenorAnalytics.Log(name);
        // Each argument after the event name is split on '='. "lvl=3" gives lvl → 3 and "flag"
        // gives flag → "". "a=b=c" keeps only "b" as the value. A repeated key makes ToDictionary
        // throw.
        MilenorAnalytics.Log(name, values.Skip(1).Select(v => v.Split('=')).ToDictionary(kv => kv[0], kv => kv.Length > 1 ? kv[1] : ""));
    }

    /// <summary>notify TOKEN: register the device with this token, then unregister it.</summary>
    static void Notify(string[] values)
    {
        MilenorNotificationService.Initialize(Program.Arg(values, 0, "token"));
        MilenorNotificationService.RegisterDevice();
        MilenorNotificationService.UnregisterDevice();
    }

    /// <summary>share SERVICE LINK: share the link, send an app request.</summary>
    static void Share(string[] values)
    {
        // The service word is parsed as a SocialService name with no suffix, unlike Friends. An
        // unknown word throws.
        var service = (SocialService)Enum.Parse(typeof(SocialService), Program.Arg(values, 0, "Facebook"));
        // One error printer serves both Share and SendAppRequest.
        MilenorSocialManager.ErrorHandler error = (e, s) => Console.WriteLine("social error: " + e + " on " + s);
        MilenorSocialManager.Share(new SharingRequest { link = Program.Arg(values, 1, "https://example.invalid/"), title = "Plane" }, service,
            (post, s) => Console.WriteLine("shared: " + post), error);
        MilenorSocialManager.SendAppRequest(new AppRequest { title = "Plane", message = "Fly with me" }, service, s => Console.WriteLine("app request sent"), error);
    }

    /// <summary>actor KEY: create an actor with KEY readable, delete it, delete it again.</summary>
    static void Actor(string[] values)
    {
        // One proxy is used for the create and both deletes. Its handlers are attached before any
        // request starts.
        var actor = new MilenorActorProxy();
        actor.OnActorCreated += a => Console.WriteLine("actor created: " + a.ToJson());
        actor.OnActorDeleted += a => Console.WriteLine("actor deleted: " + a.ToJson());
        actor.OnActorDeletionError += (a, e) => Console.WriteLine("actor deletion error: " + e);
        // The permission map has a single entry: the given key, or "scores" by default, set to
        // Read.
        var permissions = new Dictionary<string, MilenorActorProxy.Permission> { { Program.Arg(values, 0, "scores"), MilenorActorProxy.Permission.Read } };
        Console.WriteLine("permissions: " + actor.PermissionsToJson(permissions));
        new MilenorCreateActorRequest(actor, permissions).Start();
        new MilenorDeleteActorRequest(actor).Start();
        // Deletes the same actor a second time; any error it raises is printed by
        // OnActorDeletionError.
        new MilenorDeleteActorRequest(actor).Start();
    }

    /// <summary>
    /// Formats a file map as "name -&gt; value" pairs joined by commas; an empty map gives an empty
    /// string.
    /// </summary>
    static string Show(Dictionary<string, string> files)
    {
        return string.Join(", ", files.Select(f => f.Key + " -> " + f.Value));
    }
}
