/*
 * LED texture scroller with a movement step, a direction, a display time before moving and
 * optional random alpha and tint.
 */
using UnityEngine;

public class UVScrollerLED : MonoBehaviour {

    private float startValue = 0;
    public float displayTimeBeforeMove;
    private float c = 0;
    private bool allowMove = false;
    public float movement = 0.05f;
    public bool moveLeft = false;
    public bool randomizeAlpha = false;
    public bool randomizeTintColor = false;
	
	void Start () {
    }
    
    // Update is called once per frame
    void Update () {
}
}
