using UnityEngine;
using System.Collections.Generic;

/*!
 * 
 * This example is only valid if the player has successfully logged in with Milenor service. In order to use this
 * example, make sure that the player is already logged in with Milenor service.
 * 
 */

public class FriendsDemoUI : TutorialView
{
    public GUIStyle myGUIStyle;

    //fields
    protected string _callbacksDebugMessage;
    protected MilenorIdentity.ErrorCode _errorCode;
    protected MilenorIdentity.Credentials _userCredentials;
    protected GUIStyle _debugMessagesTextStyle;

    public override void DrawGUI()
    {
    }

    private void Awake()
    {
    }


    /// <summary>
    /// On success a full profile arrives, while the error path below receives only the network and
    /// the error.
    /// </summary>
    private void OnConnectSuccess(MilenorSocialNetworkProfile socialNetworkProfile)
    {
    }

    private void OnConnectError(MilenorSocialNetworkProfile.SocialNetwork socialNetwork, MilenorFriends.ConnectionError error)
    {
    }

    /// <summary>
    /// Receives profileInId and profileInDevice together with the network, so the two profiles can
    /// be compared.
    /// </summary>
    private void OnIsConnectedSuccess(MilenorSocialNetworkProfile profileInId, MilenorSocialNetworkProfile profileInDevice, MilenorSocialNetworkProfile.SocialNetwork socialNetwork)
    {
    }

    private void OnIsConnectedError(MilenorSocialNetworkProfile profileInId, MilenorSocialNetworkProfile profileInDevice, MilenorSocialNetworkProfile.SocialNetwork socialNetwork, MilenorFriends.IsConnectedError error)
    {
    }

    private void OnGetFriendsSuccess(List<MilenorUser> users)
    {
    }

    private void OnGetFriendsError(MilenorFriends.GetFriendsError error)
    {
    }
}

//[the end of Milenor API sample use]
