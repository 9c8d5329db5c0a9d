using UnityEngine;


using Milenor;

/*
 disposes Events as it listens to the quit event
*/

class MilenorApplicationQuitManager : MonoBehaviour
{
	private void OnApplicationQuit() {
		// Destroy runs only when the event service reports itself available.
		if (MilenorEvent.IsAvailable()) {
			MilenorEvent.Destroy ();
		}
	}
}
