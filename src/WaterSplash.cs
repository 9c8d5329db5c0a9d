using UnityEngine;

/// <summary>
/// Plays a splash on contact with water and may sink the body through the buoyancy controller.
/// </summary>
public class WaterSplash : MonoBehaviour {
    private float collisionTimer = 0;
    bool splash = false;
    /// <summary>
    /// Kept so the original density can be restored.
    /// </summary>
    float startDensity;

    float sinkTimer;
    /// <summary>
    /// Stays off until the contact triggers sinking.
    /// </summary>
    bool sinkEnabled = false;
    private ThinksquirrelSoftware.Phys2D.BuoyancyController2D _controller;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    private void OnTriggerEnter2D(Collider2D coll)
    {
    }

    private void OnTriggerStay2D(Collider2D coll)
    {
    }
}
