using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Data of one mailbox message. The setters are internal, so only this assembly fills it.
/// </summary>
public class MailboxMessage {

    private string m_type;
    private string m_id;
    private string m_senderID;
    private string m_creatorID;
    private string m_content;
    private string m_cursor;
    /// <summary>
    /// Stored as a long.
    /// </summary>
    private long m_timestamp;
    /// <summary>
    /// Free-form key and value pairs next to Content.
    /// </summary>
    private Dictionary<string, string> m_customContent;

    public MailboxMessage() {
    }

    public MailboxMessage(Dictionary<string, object> data) {
    }

    /// <summary>
    /// Set-only: nothing shown here reads these values back.
    /// </summary>
    internal string Type
    {
        set {
        }
    }

    internal string ID
    {
        set {
        }
    }

    internal string SenderID
    {
        set {
        }
    }

    internal string CreatorID
    {
        set {
        }
    }

    internal string Content
    {
        set {
        }
    }

    internal string Cursor
    {
        set {
        }
    }

    internal long Timestamp 
    {
        set {
        }
    }

    internal Dictionary<string, string> CustomContent
    {
        set {
        }
    }
}
