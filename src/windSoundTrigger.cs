using UnityEngine;
using RENROREX.Signals;

/// <summary>
/// Fades a wind sound in while the plane is inside the trigger and out after it leaves.
/// </summary>
public class windSoundTrigger : MonoBehaviour, IChainListener
{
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
