// Stand-in for the Milenor SDK's missing managed part: MilenorActorProxy, the managed side of a
// messaging actor. Its Descriptor is handed by ref to the native messaging calls.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Newtonsoft.Json;

public class MilenorActorProxy
{
    public enum Error
    {
        Unspecified = 0
    }

    public enum Permission
    {
        Read = 1
    }

    /// <summary>
    /// The native actor's data; native code fills in the handle of the actor it created.
    /// C layout: struct { int32_t milenorActorInternalHandle; }
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct ActorDescriptor
    {
        public int milenorActorInternalHandle;
    }

    /// <summary>
    /// A field, not a property: the requests pass it by ref to native code.
    /// </summary>
    public ActorDescriptor Descriptor;

    public event Action<MilenorActorProxy> OnActorCreated;

    public event Action<MilenorActorProxy, Error> OnActorCreationError;

    public event Action<MilenorActorProxy> OnActorDeleted;

    public event Action<MilenorActorProxy, Error> OnActorDeletionError;

    // Raised by MilenorMessagingImpl with the messaging service's answers.
    internal void Created() { if (OnActorCreated != null) OnActorCreated(this); }

    internal void CreationFailed(Error error) { if (OnActorCreationError != null) OnActorCreationError(this, error); }

    internal void Deleted() { if (OnActorDeleted != null) OnActorDeleted(this); }

    internal void DeletionFailed(Error error) { if (OnActorDeletionError != null) OnActorDeletionError(this, error); }

    /// <summary>
    /// {"key":"Permission name",...}; "{}" for no permissions.
    /// </summary>
    public string PermissionsToJson(Dictionary<string, Permission> permissions)
    {
        var names = new Dictionary<string, string>();
        if (permissions != null)
        {
            foreach (KeyValuePair<string, Permission> entry in permissions)
            {
                names[entry.Key] = entry.Value.ToString();
            }
        }
        return JsonConvert.SerializeObject(names, Formatting.None);
    }

    public string ToJson()
    {
        var fields = new Dictionary<string, object>();
        fields["milenorActorInternalHandle"] = Descriptor.milenorActorInternalHandle;
        return JsonConvert.SerializeObject(fields, Formatting.None);
    }
}
