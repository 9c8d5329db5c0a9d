// Stand-in for the Milenor SDK's missing managed part: MilenorActorRequest, the base of
// MilenorCreateActorRequest and MilenorDeleteActorRequest.
public abstract class MilenorActorRequest
{
    protected MilenorActorRequest(MilenorActorProxy actor)
    {
        RemoteActor = actor;
    }

    /// <summary>
    /// The actor the request works on; after a result, the actor the result reported.
    /// </summary>
    protected MilenorActorProxy RemoteActor { get; private set; }

    protected abstract void _StartRequest();

    /// <summary>
    /// Sends the request; its result reaches RemoteActor's events before this returns.
    /// </summary>
    public void Start()
    {
        MilenorMessagingImpl.Run(RemoteActor, _StartRequest);
    }

    /// <summary>
    /// Keeps the actor a result reported as the request's actor.
    /// </summary>
    protected void Save(MilenorActorProxy actor)
    {
        RemoteActor = actor;
    }
}
