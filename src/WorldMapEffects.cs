/*
 * World-map effect with optional pulsing scale between minScale and maxScale, a fade, a water
 * object and a wait counter checked against waitingAmount.
 */
using UnityEngine;

public class WorldMapEffects : MonoBehaviour
{
    public bool _scale = false;
    private bool _scaleDown = false;
    private float scaleMult = 1f;
    private float oScaleV = 0.99f;
    public float maxScale = 1.2f;
    public float minScale = 0.99f;

    private bool fadeIn = false;
    private float fadeAmount;

    public GameObject water;

    public int waitingAmount = 0;
    private int waitingC = 0;
    private bool wait = false;


    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
