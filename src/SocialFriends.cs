/*
 * MonoBehaviour exposing a static Instance plus availability, connection state and two social
 * network profiles, one from identity and one from the device, all through public getters with
 * private setters. Declares handlers for connection checks, connect and disconnect results, and
 * leaderboard score posting callbacks.
 */
using UnityEngine;
using Leaderboards;
using RENROREX.Signals;

public class SocialFriends : MonoBehaviour {

    public static SocialFriends Instance { get; private set; }
    public bool IsAvailable { get; private set; }
    public bool IsConnected { get; private set; }
    public MilenorSocialNetworkProfile Profile { get; private set; }
    public MilenorSocialNetworkProfile ProfileInDevice { get; private set; }

    bool stateValid = false;
    bool isChecking = false;
    float checkTime = 0;
    BubbleSignal _signal;

    /// <summary>
    /// A static field pointing at a static method, so one delegate is shared by all instances and
    /// needs no instance to run.
    /// </summary>
    static MilenorFriends.DisconnectErrorHandler DisconnectError = OnDisconnectError;
    
    void Awake () {

    }

    void Update() {
    }

    void TryCheckIfConnected () {
    }

    void IsConnectedSuccess (MilenorSocialNetworkProfile profileInIdentity, MilenorSocialNetworkProfile profileInDevice, MilenorSocialNetworkProfile.SocialNetwork network) {
    }

    void IsConnectedError (MilenorSocialNetworkProfile profileInIdentity, MilenorSocialNetworkProfile profileInDevice, MilenorSocialNetworkProfile.SocialNetwork network, MilenorFriends.IsConnectedError error) {
    }

    public void Connect () {
    }

    public void Disconnect () { 
    }

    public void ConnectSuccess (MilenorSocialNetworkProfile profile) {
    }

    public void ConnectError (MilenorSocialNetworkProfile.SocialNetwork network, MilenorFriends.ConnectionError error) {
    }

    private void UpdateLeaderboardScores () {
    }
    
    void OnScorePosted() {
    }
    
    void OnScoreError(MilenorLeaderboard.Error error) {
    }    

    void GCScoreCallback(bool succeeded) {
    }


    void OnConnect (MilenorSocialNetworkProfile.SocialNetwork network) {
    }

    static void OnDisconnectError(MilenorSocialNetworkProfile.SocialNetwork network) {
    }
}
