// Stand-in for the Milenor SDK's missing managed part: MilenorEvent, the SDK's event service,
// which MilenorApplicationQuitManager destroys on quit when it is available.
// Nothing in the project creates the event service, so it is not available.
public class MilenorEvent
{
    private static bool _available;

    public static bool IsAvailable()
    {
        return _available;
    }

    public static void Destroy()
    {
        _available = false;
    }
}
