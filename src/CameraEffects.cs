using UnityEngine;
using RENROREX.Signals;
using RENROREX.Misc;
using RENROREX;

public class CameraEffects : MonoBehaviour, IChainListener {

	GameObject effectsParent;

	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}
	
	#region SIGNALING

	/// <summary>
	/// Receives every chain message type; handle each message by testing its type.
	/// </summary>
	public void Listen<T>(T message)
	{
	}
	
	#endregion
}
