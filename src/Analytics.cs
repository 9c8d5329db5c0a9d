/*
 * Stores the time at Start as the session start. The pause handler, session hook and Listen are
 * empty.
 */
using UnityEngine;
using RENROREX.Signals;

public class Analytics : MonoBehaviour, IChainListener {

	private float stageTime;
	private float sessionStartTime;
	private static Analytics _instance;

	// Use this for initialization
	void Start () {
		sessionStartTime = Time.time;
	}

	private void OnApplicationPause (bool paused)
	{
	}

	private void SessionStarted ()
	{
	}
	
	#region SIGNALING

	public void Listen<T>(T message)
	{
	}
	
	#endregion
}
