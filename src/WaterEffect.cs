/*
 * Water surface effect with two wave textures, alpha fading between minAlpha and maxAlpha, and UV
 * scrolling in x and y that can loop back and forth up to maxXValue and maxYValue. An optional
 * shoreline wave has its own size, counter and direction, and SwitchTexture can be called from
 * other components.
 */
using UnityEngine;

public class WaterEffect : MonoBehaviour {

    public Texture2D waveTexture1;
    public Texture2D waveTexture2;

    public bool fadeIn = false;
    public float maxAlpha = 1.5f;
    public float minAlpha = 0.01f;
    private float fadeAmount = 0f;
    public float multiplier = 0f;
    private int textureC = 0;

    public float xSpeed = 0.005f;
    public float ySpeed = 0.005f;

    private float xUVValue;
    private float yUVValue;
    private float timeReset;
    private float deltaTime = 0.05f;
    public bool shoreLine = false;
    public bool loopX = false;
    public float maxXValue = 0.3f;
    private bool xValueInc = true;
    public bool loopY = false;
    public float maxYValue = 0.3f;
    private bool yValueInc = true;
    public float shoreLineSize = 0.05f;
    private float shoreWaveC = 0f;
    private bool shorewaveDirection = true;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void SwitchTexture(){
    }
}
