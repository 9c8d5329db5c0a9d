// Stand-in for the Milenor SDK's missing managed part: MilenorClient, the SDK's component and
// log sink. Messages go through Milenor.Debug, so they print when its mode is AllMessages.
using UnityEngine;

public class MilenorClient : MonoBehaviour
{
    public static void OnMilenorLogMessage(string message)
    {
        Milenor.Debug.Log(message);
    }
}
