using UnityEngine;

/// <summary>
/// Blinks a world map light after waiting waitingAmount frames.
/// </summary>
public class WorldMapFutureLight : MonoBehaviour {

    public bool blinkLight = false;

    public int waitingAmount = 0;
    private int waitingC = 0;
    private bool showLight = true;
    
    // Use this for initialization
    void Start () {
    }
    
    // Update is called once per frame
    void Update () {
    }
}
