using UnityEngine;

public class CoinProgressBar : MonoBehaviour {

    public float Amount = 1;
    /// <summary>
    /// AchievementItem sets MaxClip to the target and Amount to the current value.
    /// </summary>
    public float MaxClip = 1;
    public float xAdjust = 1;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
