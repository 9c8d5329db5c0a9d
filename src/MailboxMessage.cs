/*
 * Holds one mailbox message: type, ids of the message, sender and creator, content, a cursor, a
 * timestamp and string-keyed custom content. The dictionary constructor turns its input into JSON
 * text, reads each value back by key through the handler, and stores it through write-only
 * internal setters.
 */
using UnityEngine;
using System.Collections.Generic;

public class MailboxMessage {

    private string m_type;
    private string m_id;
    private string m_senderID;
    private string m_creatorID;
    private string m_content;
    private string m_cursor;
    private long m_timestamp;
    private Dictionary<string, string> m_customContent;

    public MailboxMessage() {
    }

    public MailboxMessage(Dictionary<string, object> data) {
        // Serializing with MiniJSON first lets the handler index the same data as JSON text by
        // key.
        var json = new Milenor.JSONObjectHandler(MiniJSON.Json.Serialize(data));
        Type = json["type"];
        ID = json["id"];
        SenderID = json["senderID"];
        CreatorID = json["creatorID"];
        Content = json["content"];
        Cursor = json["cursor"];
        // A null timestamp parses as "0", giving 0; text that is not a whole number makes
        // long.Parse throw.
        Timestamp = long.Parse(json["timestamp"] ?? "0");
        // When customContent is absent the dictionary field stays null.
        if (json["customContent"] != null)
            CustomContent = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string>>(json["customContent"]);
    }

    internal string Type
    {
        set {
            m_type = value;
        }
    }

    internal string ID
    {
        set {
            m_id = value;
        }
    }

    internal string SenderID
    {
        set {
            m_senderID = value;
        }
    }

    internal string CreatorID
    {
        set {
            m_creatorID = value;
        }
    }

    internal string Content
    {
        set {
            m_content = value;
        }
    }

    internal string Cursor
    {
        set {
            m_cursor = value;
        }
    }

    internal long Timestamp 
    {
        set {
            m_timestamp = value;
        }
    }

    internal Dictionary<string, string> CustomContent
    {
        set {
            m_customContent = value;
        }
    }
}
