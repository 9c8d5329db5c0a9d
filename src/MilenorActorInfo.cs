using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// An actor's owner, message count, relations, properties and permissions.
/// </summary>
public class MilenorActorInfo {

    private string m_ownerAccountId;
    private int m_messageCount;
    private Dictionary<string, string> m_relations;
    private Dictionary<string, string> m_properties;
    /// <summary>
    /// Permissions keyed by string, each holding a MilenorActorProxy.Permission.
    /// </summary>
    private Dictionary<string, MilenorActorProxy.Permission> m_permissions;

    public MilenorActorInfo() {
    }
    
}
