// Jobs of the SDK example: sign-in, storage, leaderboards, friends, mailbox, users, configuration.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine;

/// <summary>
/// Maps command-line job names to handlers that call the SDK and print each callback's answer to
/// the console.
/// </summary>
static class CoreJobs
{
    /// <summary>
    /// Program.Main calls this before ServiceJobs.Register. The indexer assignments replace any
    /// earlier handler under the same name. Because the event subscriptions use +=, a second call
    /// would print every event twice.
    /// </summary>
    public static void Register(Dictionary<string, Action<string[]>> jobs)
    {
        jobs["start"] = Start;
        jobs["login"] = Login;
        jobs["identity"] = Identity;
        jobs["logout"] = values => MilenorIdentity.Logout();
        jobs["storage"] = Storage;
        jobs["leaderboard"] = Leaderboard;
        jobs["friends"] = Friends;
        jobs["mail"] = Mail;
        // With no account given, Erase is called with an empty string, and the outcome goes to the
        // success or error printer.
        jobs["erase"] = values => MilenorMailbox.Erase(Program.Arg(values, 0, ""), () => Console.WriteLine("erase: ok"), e => Console.WriteLine("erase: " + e));
        jobs["avatar"] = values => MilenorUser.GetAvatar(Program.Arg(values, 0, ""), path => Console.WriteLine("avatar: " + path), (code, message) => Console.WriteLine("avatar error " + code + ": " + message));
        jobs["config"] = Config;

        // These subscriptions are the only output for calls made without callbacks, such as
        // FetchAccessToken, GetServerTime and GetUserProfiles in Identity, and for mailbox state
        // and received messages.
        MilenorIdentity.LoggedIn += () => Console.WriteLine("loggedIn: " + MilenorIdentity.GetCredentialsUserId());
        MilenorIdentity.LoginError += (code, message) => Console.WriteLine("loginError: " + code + " " + message);
        MilenorIdentity.LoggedOut += () => Console.WriteLine("loggedOut");
        MilenorIdentity.AccessTokenGetSuccess += token => Console.WriteLine("access token: " + token);
        MilenorIdentity.AccessTokenGetGetError += (code, message) => Console.WriteLine("access token error: " + code + " " + message);
        MilenorIdentity.GetServerTimeSuccess += time => Console.WriteLine("server time: " + time);
        MilenorIdentity.GetProfilesSuccess += users => Console.WriteLine("user profiles: " + Show(users));
        MilenorMailbox.StateChanged += state => Console.WriteLine("mailbox state: " + state);
        MilenorMailbox.MessagesReceived += messages => Console.WriteLine("messages: " + Show(messages));
    }

    /// <summary>start CLIENTID SECRET VERSION BACKEND: a new MilenorManager started with these values.</summary>
    static void Start(string[] values)
    {
        // Removes the manager object that Program.Main created at startup. The manager added
        // below, with the custom credentials and configuration, then stands in its place.
        UnityEngine.Object.Destroy(GameObject.Find("MilenorManager"));
        // The static credentials and configuration are assigned before AddComponent on the line
        // that creates the manager, so they are in place when that component is added.
        MilenorManager.CustomCredentials = new MilenorClientCredentials { ClientID = Program.Arg(values, 0, "example"), ClientSecret = Program.Arg(values, 1, "secret") };
        MilenorManager.CustomConfiguration = new MilenorConfiguration
        {
            clientVersion = Program.Arg(values, 2, "1.0"),
            serviceBackendToUse = (MilenorConfiguration.ServiceBackend)Enum.Parse(typeof(MilenorConfiguration.ServiceBackend), Program.Arg(values, 3, "Production")),
        };
        var manager = new GameObject("MilenorManager").AddComponent<MilenorManager>();
        // Reports whether adding the manager also placed leaderboard and mailbox components on the
        // same object.
        Console.WriteLine("isInitialized: " + MilenorManager.isInitialized + ", leaderboard: " + (manager.GetComponent<MilenorLeaderboard>() != null) + ", mailbox: " + (manager.GetComponent<MilenorMailbox>() != null));
        foreach (string key in new[] { "serverUrl", "clientId", "clientVersion", "definition" })
            Console.WriteLine(key + " = " + MilenorIdentity.GetConfigurationParameter(key));
    }

    /// <summary>login METHOD: Automatic, Guest, KakaoTalk, Facebook, PlatformId, or a view: Register, SignIn.</summary>
    static void Login(string[] values)
    {
        string how = Program.Arg(values, 0, "Guest");
        // The word is first tried as a view by appending "View", so "SignIn" becomes "SignInView".
        // If that fails, "LoginMethod" is appended, so "Guest" becomes "GuestLoginMethod". A word
        // matching neither throws from Enum.Parse.
        if (Enum.TryParse(how + "View", out MilenorIdentity.LoginView view))
            MilenorIdentity.Login(view);
        else
            MilenorIdentity.Login((MilenorIdentity.LoginMethod)Enum.Parse(typeof(MilenorIdentity.LoginMethod), how + "LoginMethod"));
    }

    /// <summary>identity NICKNAME [ACCOUNTID...]: token, server time, profiles of the signed-in and given accounts, nickname check.</summary>
    static void Identity(string[] values)
    {
        MilenorIdentity.FetchAccessToken();
        MilenorIdentity.GetServerTime();
        // Index 0 is the nickname, so it is skipped, and the signed-in account is put first. For
        // "identity bob a1 a2" the profiles asked for are [signed-in id, a1, a2].
        MilenorIdentity.GetUserProfiles(values.Skip(1).Prepend(MilenorIdentity.GetCredentialsUserId()).ToArray());
        MilenorIdentity.ValidateNickname(Program.Arg(values, 0, ""), true, (valid, message) => Console.WriteLine("nickname valid: " + valid + " " + message), message => Console.WriteLine("nickname error: " + message));
    }

    /// <summary>storage KEY VALUE [MISSINGKEY]: client bucket Set/Get, a key never set, user bucket by account ids.</summary>
    static void Storage(string[] values)
    {
        string key = Program.Arg(values, 0, "color"), value = Program.Arg(values, 1, "blue");
        // One set-error printer serves both buckets. It prints only the key and the error and
        // ignores the local and remote values it receives.
        MilenorStorage.SetErrorHandler setError = (k, error, local, remote) => Console.WriteLine("set " + k + ": " + error);
        MilenorStorage.ClientBucket.Set(key, value, k => Console.WriteLine("client set " + k + ": ok"), setError);
        // Reads back the key just set and a second key that defaults to the key plus "-never-set",
        // for example "color-never-set". Both reads are issued without waiting for the Set
        // callback.
        foreach (string k in new[] { key, Program.Arg(values, 2, key + "-never-set") })
            MilenorStorage.ClientBucket.Get(k, (got, v) => Console.WriteLine("client get " + got + ": " + v), (got, error) => Console.WriteLine("client get " + got + ": " + error));
        MilenorStorage.UserBucket.Set(key, value, k => Console.WriteLine("user set " + k + ": ok"), setError);
        // Reads the key from the user bucket for two accounts: the signed-in one and the literal
        // id "nobody".
        MilenorStorage.UserBucket.Get(new[] { MilenorIdentity.GetCredentialsUserId(), "nobody" }, key, (k, byAccount) => Console.WriteLine("user get " + k + " by account: " + Show(byAccount)), (k, error) => Console.WriteLine("user get " + k + ": " + error));
    }

    /// <summary>leaderboard LEVEL POINTS [LEADERBOARD]: submit, then fetch, matchmake, fetch by account, query, and an unplayed level.</summary>
    static void Leaderboard(string[] values)
    {
        // Arguments are taken out of order: the level is at index 0, the board at index 2, and the
        // points at index 1.
        string level = Program.Arg(values, 0, "stage1"), board = Program.Arg(values, 2, "main");
        // long.Parse throws on a non-numeric POINTS, which ends the job. The default "100" gives
        // Points = 100.
        var score = new MilenorGameScore(level) { Points = long.Parse(Program.Arg(values, 1, "100")) };
        MilenorLeaderboard.SubmitScore(score, () => Console.WriteLine("submitScore: ok"), Error("submitScore"));
        // Submits the same score again, this time as a one-element list.
        MilenorLeaderboard.SubmitScores(new List<MilenorGameScore> { score }, () => Console.WriteLine("submitScores: ok"), Error("submitScores"));
        MilenorLeaderboard.FetchScore(board, level, s => Console.WriteLine("fetchScore: " + Show(s)), Error("fetchScore"));
        MilenorLeaderboard.Matchmake(board, level, -2, 5, s => Console.WriteLine("matchmake: " + Show(s)), Error("matchmake"));
        MilenorLeaderboard.FetchScores(new[] { MilenorIdentity.GetCredentialsUserId() }, board, level, s => Console.WriteLine("fetchScores: " + Show(s)), Error("fetchScores"));
        MilenorLeaderboard.QueryScores(new MilenorLeaderboardQueryParam { leaderboardId = board, level = level, limit = 10 }, s => Console.WriteLine("queryScores: " + Show(s)), Error("queryScores"));
        // Asks for a level derived from the given one, for example "stage1-unplayed". Its error
        // label carries that level name, so its output can be told apart from the first
        // FetchScore.
        MilenorLeaderboard.FetchScore(board, level + "-unplayed", s => Console.WriteLine("fetchScore: " + Show(s)), Error("fetchScore " + level + "-unplayed"));
    }

    /// <summary>
    /// Builds a leaderboard error handler that prefixes each error with the name of the call it
    /// belongs to.
    /// </summary>
    static MilenorLeaderboard.ErrorHandler Error(string call)
    {
        return error => Console.WriteLine(call + ": " + error);
    }

    /// <summary>friends NETWORK (Facebook, SinaWeibo, Platform, KakaoTalk): connect, is-connected, friends, disconnect.</summary>
    static void Friends(string[] values)
    {
        // The network word gets "Network" appended before parsing, so "Facebook" becomes
        // "FacebookNetwork". An unknown word throws.
        var network = (MilenorSocialNetworkProfile.SocialNetwork)Enum.Parse(typeof(MilenorSocialNetworkProfile.SocialNetwork), Program.Arg(values, 0, "Facebook") + "Network");
        MilenorFriends.Initialize();
        // Subscribed each time the job runs, so running friends twice in one command line prints
        // each refresh twice.
        MilenorFriendsStore.Refreshed += () => Console.WriteLine("friends store refreshed");
        MilenorFriends.Connect(network, profile => Console.WriteLine("connected: " + Show(profile)), (n, error) => Console.WriteLine("connect " + n + ": " + error));
        // On success only the identity-side profile is printed; the device-side profile is
        // ignored.
        MilenorFriends.IsConnected(network, (inIdentity, inDevice, n) => Console.WriteLine("isConnected " + n + ": " + Show(inIdentity)), (inIdentity, inDevice, n, error) => Console.WriteLine("isConnected " + n + ": " + error));
        MilenorFriends.GetFriends(users => Console.WriteLine("friends: " + Show(users)), error => Console.WriteLine("friends: " + error));
        MilenorFriends.Disconnect(network, n => Console.WriteLine("disconnect " + n + ": ok"), n => Console.WriteLine("disconnect " + n + ": failed"));
    }

    /// <summary>mail ACCOUNT CONTENT: sends CONTENT to ACCOUNT ("me": the signed-in account), then syncs.</summary>
    static void Mail(string[] values)
    {
        string to = Program.Arg(values, 0, "me");
        // Monitoring is started before the send and stopped right after Sync, within this one job.
        MilenorMailbox.StartMonitoring();
        // The word "me" is replaced by the signed-in account id. Any other word is used as the
        // account id as given.
        MilenorMailbox.Send(to == "me" ? MilenorIdentity.GetCredentialsUserId() : to, Program.Arg(values, 1, "hello"), () => Console.WriteLine("send: ok"), error => Console.WriteLine("send: " + error));
        MilenorMailbox.Sync();
        MilenorMailbox.StopMonitoring();
    }

    /// <summary>config NAME URL: overwrites a service configuration and reads the parameter back.</summary>
    static void Config(string[] values)
    {
        string name = Program.Arg(values, 0, "serverUrl");
        // When no URL is given, the value passed is null.
        MilenorUtils.OverwriteServiceConfiguration(name, Program.Arg(values, 1, null));
        Console.WriteLine(name + " = " + MilenorIdentity.GetConfigurationParameter(name));
    }

    /// <summary>An SDK object as JSON of its fields (the SDK's data classes keep them private).</summary>
    static string Show(object value)
    {
        // Serializes with FieldsResolver so that the private fields of the SDK's data classes
        // appear in the JSON.
        return JsonConvert.SerializeObject(value, new JsonSerializerSettings { ContractResolver = new FieldsResolver() });
    }

    /// <summary>
    /// Serializes SDK types by their fields instead of their properties and names each field
    /// without an "m_" prefix.
    /// </summary>
    class FieldsResolver : DefaultContractResolver
    {
        protected override List<MemberInfo> GetSerializableMembers(Type type)
        {
            // Types from any assembly other than MilenorUser's, such as List or Dictionary, keep
            // Json.NET's default members.
            if (type.Assembly != typeof(MilenorUser).Assembly)
                return base.GetSerializableMembers(type);
            // For SDK types, every instance field is used, public or private, and no properties
            // are.
            return type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Cast<MemberInfo>().ToList();
        }

        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            JsonProperty property = base.CreateProperty(member, memberSerialization);
            // Forces each field to be read, because the base resolver would leave private fields
            // unreadable.
            property.Readable = true;
            // Drops an "m_" prefix from the JSON name, so a field "m_score" is written as "score";
            // other names stay as they are.
            property.PropertyName = member.Name.StartsWith("m_") ? member.Name.Substring(2) : member.Name;
            return property;
        }
    }
}
