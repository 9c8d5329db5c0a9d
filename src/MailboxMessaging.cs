/*
 * A TutorialView for mailbox messaging that keeps the user's credentials, text for the mailbox
 * contents, the friend list, the message to send and a friend index. It also holds lists of friend
 * account ids and mailbox message ids. Its handlers cover mailbox state changes, received
 * messages, login success, cancel and error, friend-list results and mailbox action results. The
 * friends error handler is static, so it cannot reach any of these fields.
 */
using UnityEngine;
using System.Collections.Generic;

public class MailboxMessaging : TutorialView
{
    // ------------------------------------------------
    // *
    //*  Access Tokens - required to gain access to different client and user buckets.
    //* 
    //* -------------------------------------------------
    MilenorIdentity.Credentials m_userCredentials;

    // ------------------------------------------------
    // *
    //*  Status variable for showing all major detail about the mailbox message transfer
    //* 
    //* -------------------------------------------------
    protected string _messagesInMailbox;
    protected string _friendDisplay;
    protected string _mailboxMsg;
    /// <summary>
    /// Held as a string rather than an int, so it keeps raw text until some code converts it.
    /// </summary>
    protected string _friendIndexToSendMessage;

    /// <summary>
    /// A list of friend account strings, kept private alongside the message id list below.
    /// </summary>
    private List<string> _friendAccounts;
    private List<string> _mailboxMessagesIds;

    protected string publicAccountId;
    protected string _mailboxActionStatus;
    /// <summary>
    /// A plain bool field that starts as false until some code sets it.
    /// </summary>
    protected bool identityInitialized;

    public override void DrawGUI()
    {
    }

    private void onStateChanged(MilenorMailbox.State s)
    {
    }

    private void onMessagesReceived(List<MailboxMessage> messages)
    {
    }

    private void OnMilenorLogin()
    {
    }

    private void OnMilenorLoginCanceled()
    {
    }

    private void OnMilenorLoginError(MilenorIdentity.ErrorCode errorCode, string message)
    {
    }

    private void Awake()
    {
    }

    private void OnDestroy()
    {
    }

    private void OnGetFriendsSuccess(List<MilenorUser> users)
    {
    }

    /// <summary>
    /// Static, unlike its success counterpart, so it has no access to this view's lists or status
    /// strings.
    /// </summary>
    private static void OnGetFriendsError(MilenorFriends.GetFriendsError error)
    {
    }

    private void OnMailboxActionSuccess()
    {
    }

    private void OnMailboxActionError(MilenorMailbox.ErrorCode errorCode)
    {
    }
}
