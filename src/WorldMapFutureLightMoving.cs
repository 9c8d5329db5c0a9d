using UnityEngine;

/// <summary>
/// Moves a light between aPoint and bPoint on the world map.
/// </summary>
public class WorldMapFutureLightMoving : MonoBehaviour {
    public bool movingLight = false;
    public Transform aPoint;
    public Transform bPoint;
    /// <summary>
    /// Interpolation factor between the two points.
    /// </summary>
    private float moveMultiplier = 0;

    public int waitingAmount = 0;
    private int waitingC = 0;

    /// <summary>
    /// When set, the wait length is randomised.
    /// </summary>
    public bool randWAmount = false;

    private float timeReset;
    private float deltaTime = 0.05f;

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
