/*
 * Drives the Milenor SDK through its static entry points after a MilenorManager has started it in
 * a fresh scene, usually with a new guest signed in. Success and error callbacks are collected
 * into lists or locals and asserted after the calls return, so the tests rely on those callbacks
 * having run by then. Successive guest logins give distinct account ids, which the storage,
 * leaderboard and mailbox tests use to tell accounts apart. Level and key names carry a new Guid
 * so data left by other runs cannot match. Private fields of returned objects are read by
 * reflection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class SdkCoreTests
{
    /// <summary>
    /// Exposes StorageTutorial's protected value and status fields and its SetValue and GetValue
    /// calls so the test can drive and read them.
    /// </summary>
    class Tutorial : StorageTutorial
    {
        public string Value { get { return m_storageGetValue; } }
        public string Status { get { return m_storageDebug; } }
        public void Set(string key, string value) { SetValue(key, value); }
        public void Get(string key) { GetValue(key); }
    }

    /// <summary>
    /// Looks the field up on the owner's runtime type and instance fields only, so a private field
    /// declared only on a base class is not found and GetValue then throws.
    /// </summary>
    static object Field(object owner, string name)
    {
        return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
    }

    /// <summary>
    /// Each guest login signs in a new account in place of the current one, and the helper returns
    /// that account's id.
    /// </summary>
    static string NewGuest()
    {
        MilenorIdentity.Login(MilenorIdentity.LoginMethod.GuestLoginMethod);
        return MilenorIdentity.GetCredentialsUserId();
    }

    /// <summary>A fresh scene whose MilenorManager started the SDK, and a new guest signed in.</summary>
    static string StartAndSignIn()
    {
        TestScene.Fresh();
        TestScene.Add<MilenorManager>();
        return NewGuest();
    }

    /// <summary>
    /// The error callback throws, so a failed submit surfaces as an exception.
    /// </summary>
    static void Submit(string level, long points)
    {
        MilenorLeaderboard.SubmitScore(new MilenorGameScore(level) { Points = points }, () => { }, e => throw new Exception(e.ToString()));
    }

    /// <summary>
    /// Formats each entry as rank:account=points joined by spaces, for example "1:a=500 2:b=300",
    /// reading m_accountId and m_points from the private m_score of each entry.
    /// </summary>
    static string Describe(List<MilenorLeaderboardScore> scores)
    {
        return string.Join(" ", scores.Select(s => s.Rank + ":" + Field(Field(s, "m_score"), "m_accountId") + "=" + Field(Field(s, "m_score"), "m_points")));
    }

    [Fact]
    public void ManagerStartsTheSdkWithTheCustomOrElseTheDefaultConfiguration()
    {
        TestScene.Fresh();
        // isInitialized is cleared so that this manager must start the SDK itself. The object
        // stays inactive until its credentials are set, and SetActive(true) then starts it.
        MilenorManager.isInitialized = false;
        var go = new GameObject("MilenorManager");
        go.SetActive(false);
        var manager = go.AddComponent<MilenorManager>();
        manager.ClientCredentials = new MilenorClientCredentials { ClientID = "default-client" };
        go.SetActive(true);
        Assert.True(MilenorManager.isInitialized);
        // Starting the SDK adds the leaderboard and mailbox components to the manager's object.
        Assert.NotNull(manager.GetComponent<MilenorLeaderboard>());
        Assert.NotNull(manager.GetComponent<MilenorMailbox>());
        Assert.Equal("default-client", MilenorIdentity.GetConfigurationParameter("clientId"));
        Assert.Equal(MilenorManager.productionServerUrl, MilenorIdentity.GetConfigurationParameter("serverUrl"));

        MilenorManager.CustomCredentials = new MilenorClientCredentials { ClientID = "custom-client" };
        MilenorManager.CustomConfiguration = new MilenorConfiguration { clientVersion = "3.4", serviceBackendToUse = MilenorConfiguration.ServiceBackend.Development };
        try
        {
            // A second manager, added while isInitialized is already true, still applies the
            // custom credentials and configuration. The finally block clears them so later
            // managers use the defaults.
            TestScene.Add<MilenorManager>();
        }
        finally
        {
            MilenorManager.CustomCredentials = null;
            MilenorManager.CustomConfiguration = null;
        }
        Assert.Equal("custom-client", MilenorIdentity.GetConfigurationParameter("clientId"));
        Assert.Equal("3.4", MilenorIdentity.GetConfigurationParameter("clientVersion"));
        // With the development backend, no serverUrl parameter is set.
        Assert.Null(MilenorIdentity.GetConfigurationParameter("serverUrl"));
    }

    [Fact]
    public void GuestLoginSignsInANewAccountUntilLogout()
    {
        string first = StartAndSignIn();
        var heard = new List<string>();
        MilenorIdentity.SuccessHandler loggedIn = () => heard.Add("in");
        MilenorIdentity.SuccessHandler loggedOut = () => heard.Add("out");
        MilenorIdentity.AccessTokenSuccessHandler token = t => heard.Add("token");
        MilenorIdentity.AccessTokenErrorHandler tokenError = (code, message) => heard.Add(code.ToString());
        MilenorIdentity.GetUserProfilesSuccessHandler profiles = users => heard.Add(string.Join(",", users.Select(u => Field(u, "m_accountId"))));
        // The first guest signed in before these handlers were added, so only the second login is
        // heard as "in".
        MilenorIdentity.LoggedIn += loggedIn;
        MilenorIdentity.LoggedOut += loggedOut;
        MilenorIdentity.AccessTokenGetSuccess += token;
        MilenorIdentity.AccessTokenGetGetError += tokenError;
        MilenorIdentity.GetProfilesSuccess += profiles;
        string second;
        try
        {
            second = NewGuest();
            MilenorIdentity.FetchAccessToken();
            // Profiles come back for the two real accounts only, in request order, and the unknown
            // id is left out.
            MilenorIdentity.GetUserProfiles(new[] { first, "nobody", second });
            MilenorIdentity.ValidateNickname("Ace", true, (valid, message) => heard.Add("Ace " + valid), message => heard.Add(message));
            // The empty nickname still reaches the success callback, but with valid false.
            MilenorIdentity.ValidateNickname("", true, (valid, message) => heard.Add("empty " + valid), message => heard.Add(message));
            MilenorIdentity.Logout();
            // Fetching a token after logout fails with InvalidAccountError, and afterwards the
            // current user id is empty.
            MilenorIdentity.FetchAccessToken();
        }
        finally
        {
            MilenorIdentity.LoggedIn -= loggedIn;
            MilenorIdentity.LoggedOut -= loggedOut;
            MilenorIdentity.AccessTokenGetSuccess -= token;
            MilenorIdentity.AccessTokenGetGetError -= tokenError;
            MilenorIdentity.GetProfilesSuccess -= profiles;
        }
        Assert.NotEqual(first, second);
        Assert.Equal(new[] { "in", "token", first + "," + second, "Ace True", "empty False", "out", "InvalidAccountError" }, heard);
        Assert.Equal("", MilenorIdentity.GetCredentialsUserId());
    }

    [Fact]
    public void LoginBySocialNetworkOrLoginViewIsRefused()
    {
        string guest = StartAndSignIn();
        var errors = new List<MilenorIdentity.ErrorCode>();
        MilenorIdentity.ErrorHandler loginError = (code, message) => errors.Add(code);
        MilenorIdentity.LoginError += loginError;
        try
        {
            // Both the social network login and the login view fail with UnknownError, and the
            // guest stays signed in.
            MilenorIdentity.Login(MilenorIdentity.LoginMethod.FacebookLoginMethod);
            MilenorIdentity.Login(MilenorIdentity.LoginView.SignInView);
        }
        finally
        {
            MilenorIdentity.LoginError -= loginError;
        }
        Assert.Equal(new[] { MilenorIdentity.ErrorCode.UnknownError, MilenorIdentity.ErrorCode.UnknownError }, errors.ToArray());
        Assert.Equal(guest, MilenorIdentity.GetCredentialsUserId());
    }

    [Fact]
    public void StorageTutorialReadsBackWhatItSetAndKeepsItOnAMissingKey()
    {
        StartAndSignIn();
        var tutorial = TestScene.Add<Tutorial>();
        string key = "color-" + Guid.NewGuid();
        tutorial.Set(key, "blue");
        // The status field reports the outcome of the last storage call, and Value holds the last
        // value read.
        Assert.Equal("Set ClientBucket data succeeded", tutorial.Status);
        tutorial.Get(key);
        Assert.Equal("blue", tutorial.Value);

        // A missing key sets the error status and leaves Value at "blue".
        tutorial.Get(key + "-never-set");
        Assert.Equal("Get ClientBucked data error: NoSuchKeyError", tutorial.Status);
        Assert.Equal("blue", tutorial.Value);
    }

    [Fact]
    public void UserBucketKeepsAValuePerAccountWhileTheClientBucketIsShared()
    {
        string key = "item-" + Guid.NewGuid(), first = StartAndSignIn();
        // The first account stores "red" in its own bucket and "shared" in the client bucket. The
        // second account then stores "green" under the same key.
        MilenorStorage.UserBucket.Set(key, "red", k => { }, (k, e, local, remote) => { });
        MilenorStorage.ClientBucket.Set(key, "shared", k => { }, (k, e, local, remote) => { });
        string second = NewGuest(), mine = null, client = null;
        MilenorStorage.UserBucket.Set(key, "green", k => { }, (k, e, local, remote) => { });
        Dictionary<string, string> byAccount = null;
        // Asking for several accounts returns a dictionary keyed by account id; the unknown
        // account has no entry.
        MilenorStorage.UserBucket.Get(new[] { first, "nobody", second }, key, (k, values) => byAccount = values, (k, e) => { });
        MilenorStorage.UserBucket.Get(key, (k, value) => mine = value, (k, e) => { });
        // The client-bucket value written by the first account reads back unchanged for the
        // second.
        MilenorStorage.ClientBucket.Get(key, (k, value) => client = value, (k, e) => { });

        Assert.Equal(new Dictionary<string, string> { { first, "red" }, { second, "green" } }, byAccount);
        Assert.Equal("green", mine);
        Assert.Equal("shared", client);
    }

    [Fact]
    public void SubmittedScoresComeBackRankedByPoints()
    {
        string level = "level-" + Guid.NewGuid(), low = StartAndSignIn();
        Submit(level, 300);
        string high = NewGuest();
        // SubmitScores with a one-item list posts the higher score for the second account.
        MilenorLeaderboard.SubmitScores(new List<MilenorGameScore> { new MilenorGameScore(level) { Points = 500 } }, () => { }, e => throw new Exception(e.ToString()));
        List<MilenorLeaderboardScore> ranked = null;
        MilenorLeaderboard.QueryScores(new MilenorLeaderboardQueryParam { leaderboardId = "main", level = level, limit = 10 }, scores => ranked = scores, e => { });
        // Ranks start at 1 for the most points: 500 ranks above 300.
        Assert.Equal("1:" + high + "=500 2:" + low + "=300", Describe(ranked));
    }

    [Fact]
    public void LeaderboardKeepsEachAccountsBestAndMatchmakesAroundIt()
    {
        string level = "level-" + Guid.NewGuid(), top = StartAndSignIn();
        Submit(level, 900);
        string middle = NewGuest();
        Submit(level, 500);
        string bottom = NewGuest();
        Submit(level, 100);
        // Bottom's later 400 and 200 replace only its earlier 100, so its kept best is 400.
        Submit(level, 400);
        Submit(level, 200);
        string matched = null, fetched = null, own = null;
        // These arguments return middle at 500 and bottom at 400, ranked 1 and 2, and leave top
        // out.
        MilenorLeaderboard.Matchmake("main", level, -1, 2, scores => matched = Describe(scores), e => { });
        // Fetching top and bottom ranks them within the result: 900 first, 400 second.
        MilenorLeaderboard.FetchScores(new[] { top, bottom }, "main", level, scores => fetched = Describe(scores), e => { });
        // The signed-in account's own score reads back with rank 0 and its best of 400.
        MilenorLeaderboard.FetchScore("main", level, score => own = Describe(new List<MilenorLeaderboardScore> { score }), e => { });
        Assert.Equal("1:" + middle + "=500 2:" + bottom + "=400", matched);
        Assert.Equal("1:" + top + "=900 2:" + bottom + "=400", fetched);
        Assert.Equal("0:" + bottom + "=400", own);
    }

    [Fact]
    public void LeaderboardRefusesAnUnknownLevelAndAScoreWithoutLevel()
    {
        StartAndSignIn();
        var errors = new List<MilenorLeaderboard.Error>();
        // Both lookups of an unplayed level fail with NoSuchLevelError, and a score with a null
        // level fails as malformed.
        MilenorLeaderboard.FetchScore("main", "never-played-" + Guid.NewGuid(), score => { }, errors.Add);
        MilenorLeaderboard.Matchmake("main", "never-played-" + Guid.NewGuid(), 0, 5, scores => { }, errors.Add);
        MilenorLeaderboard.SubmitScore(new MilenorGameScore(null) { Points = 1 }, () => { }, errors.Add);
        Assert.Equal(new[] { MilenorLeaderboard.Error.NoSuchLevelError, MilenorLeaderboard.Error.NoSuchLevelError, MilenorLeaderboard.Error.MalformedRequestError }, errors.ToArray());
    }

    [Fact]
    public void FriendsCannotConnectWithoutASocialNetwork()
    {
        StartAndSignIn();
        var heard = new List<string>();
        MilenorFriendsStore.RefreshedHandler refreshed = () => heard.Add("refreshed");
        MilenorFriends.Initialize();
        // The handler is heard once even though it is removed right after being added.
        MilenorFriendsStore.Refreshed += refreshed;
        MilenorFriendsStore.Refreshed -= refreshed;
        var network = MilenorSocialNetworkProfile.SocialNetwork.FacebookNetwork;
        MilenorFriends.Connect(network, profile => heard.Add("connected"), (n, error) => heard.Add(n + " " + error));
        MilenorFriends.IsConnected(network, (inIdentity, inDevice, n) => heard.Add("isConnected"), (inIdentity, inDevice, n, error) => heard.Add(error.ToString()));
        MilenorFriends.GetFriends(users => heard.Add(users.Count + " friends"), error => heard.Add(error.ToString()));
        // Connect and IsConnected fail without a social profile, while GetFriends succeeds with an
        // empty list.
        Assert.Equal(new[] { "refreshed", "FacebookNetwork ConnectionFailedError", "NoProfileError", "0 friends" }, heard);
    }

    [Fact]
    public void MailSentToAnAccountIsReceivedByItOnSyncUntilErased()
    {
        string me = StartAndSignIn();
        var heard = new List<string>();
        List<MailboxMessage> received = null;
        MilenorMailbox.StateChangedDelegate stateChanged = state => heard.Add(state.ToString());
        MilenorMailbox.MessagesReceivedDelegate messagesReceived = messages => received = messages;
        MilenorMailbox.StateChanged += stateChanged;
        MilenorMailbox.MessagesReceived += messagesReceived;
        try
        {
            // Both sends succeed, but Sync reports synchronizing, then synchronized, and delivers
            // only the mail addressed to this account.
            MilenorMailbox.Send("someone-else", "not mine", () => heard.Add("sent"), e => heard.Add(e.ToString()));
            MilenorMailbox.Send(me, "hello", () => heard.Add("sent"), e => heard.Add(e.ToString()));
            MilenorMailbox.Sync();
            var mail = Assert.Single(received);
            Assert.Equal(new object[] { me, "hello" }, new[] { Field(mail, "m_senderID"), Field(mail, "m_content") });

            string id = (string)Field(mail, "m_id");
            MilenorMailbox.Erase(id, () => heard.Add("erased"), e => heard.Add(e.ToString()));
            // Erasing the same id again fails with ERROR_INVALID_PARAMETERS, and the next Sync
            // delivers an empty list.
            MilenorMailbox.Erase(id, () => heard.Add("erased"), e => heard.Add(e.ToString()));
            MilenorMailbox.Sync();
        }
        finally
        {
            MilenorMailbox.StateChanged -= stateChanged;
            MilenorMailbox.MessagesReceived -= messagesReceived;
        }
        Assert.Empty(received);
        Assert.Equal(new[] { "sent", "sent", "STATE_SYNCHRONIZING", "STATE_SYNCHRONIZED", "erased", "ERROR_INVALID_PARAMETERS", "STATE_SYNCHRONIZING", "STATE_SYNCHRONIZED" }, heard);
    }

    [Fact]
    public void AvatarOfALocalFileAnswersItsPathAndAnyOtherFails()
    {
        string file = Path.GetTempFileName();
        var heard = new List<string>();
        MilenorUser.GetAvatar("file://" + file, path => heard.Add(path), (code, message) => heard.Add("error"));
        MilenorUser.GetAvatar("https://images.example/avatar.png", path => heard.Add(path), (code, message) => heard.Add("error"));
        File.Delete(file);
        Assert.Equal(new[] { file, "error" }, heard);
    }

    [Fact]
    public void OverwrittenServiceConfigurationReplacesTheIdentityParameterUntilCleared()
    {
        TestScene.Fresh();
        TestScene.Add<MilenorManager>();
        // The overwrite replaces the serverUrl that identity reports, and passing null restores
        // the production URL.
        MilenorUtils.OverwriteServiceConfiguration("serverUrl", "http://localhost:8080/identity/");
        Assert.Equal("http://localhost:8080/identity/", MilenorIdentity.GetConfigurationParameter("serverUrl"));
        MilenorUtils.OverwriteServiceConfiguration("serverUrl", null);
        Assert.Equal(MilenorManager.productionServerUrl, MilenorIdentity.GetConfigurationParameter("serverUrl"));
    }
}
