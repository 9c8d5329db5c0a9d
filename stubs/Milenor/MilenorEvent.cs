// Stand-in for the Milenor SDK's missing managed part: MilenorEvent, the SDK's event service.
// It is available once MilenorManager has initialized the SDK (the native stand-in starts it
// with _milenor_initializeSdk), until MilenorApplicationQuitManager destroys it on quit.
using System.Runtime.InteropServices;

public class MilenorEvent
{
    [DllImport("__Internal")]
    private static extern bool _milenor_event_is_available();

    [DllImport("__Internal")]
    private static extern void _milenor_event_destroy();

    public static bool IsAvailable()
    {
        return _milenor_event_is_available();
    }

    public static void Destroy()
    {
        Milenor.Debug.Log("MilenorEvent - destroy - called");
        _milenor_event_destroy();
    }
}
