using UnityEngine;
using RENROREX.Signals;

/// <summary>
/// Fades a waterfall sound in while the plane is inside the trigger and out after it leaves.
/// </summary>
public class WaterFallSoundTrigger : MonoBehaviour, IChainListener {
    /// <summary>
    /// The current volume, moved toward the target each frame.
    /// </summary>
    private float volume = 0;
    bool windSound = false;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    private void OnTriggerEnter2D(Collider2D coll)
    {
    }


    private void OnTriggerExit2D(Collider2D coll)
    {
    }

	#region Signal methods
	
	public void Listen<T>(T message)
	{
	}
	
	#endregion
}
