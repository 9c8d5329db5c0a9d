/*
 * Unity component that calls MilenorMessagingImpl.Cleanup when the application quits.
 */
using UnityEngine;

class MilenorMessaging : MonoBehaviour
{

    void OnApplicationQuit()
    {
        MilenorMessagingImpl.Cleanup();
    }

}
