// Stand-in for the Milenor SDK's missing managed part: MilenorMessagingImpl, the messaging
// service's shutdown called by MilenorMessaging on quit. No messaging native is declared in the
// project, so there is nothing native to release; it only logs.
public class MilenorMessagingImpl
{
    public static void Cleanup()
    {
        Milenor.Debug.Log("MilenorMessaging - cleanup");
    }
}
