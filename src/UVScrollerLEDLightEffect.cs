using UnityEngine;

/// <summary>
/// Optional random alpha and tint flicker for LED lights.
/// </summary>
public class UVScrollerLEDLightEffect : MonoBehaviour {

    public bool randomizeAlpha = false;
    public bool randomizeTintColor = false;

    // Use this for initialization
    void Start () {
    }
    
    // Update is called once per frame
    void Update () {

    }
}
