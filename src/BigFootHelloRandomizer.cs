/*
 * Marks a scene object as one of four creature types. Its update and 2D trigger handlers are
 * empty.
 */
using UnityEngine;

public class BigFootHelloRandomizer : MonoBehaviour {
    [System.Serializable]
    public enum BigfootType {
        Bigfoot,
        Mummy,
        Robot,
        Yeti
    };
    public BigfootType bigfoot;

    private bool achievementSend = false;
    private float waitTime = 0.0f;
    private bool onScreen = false;

    void Update () {
    }

    void OnTriggerEnter2D (Collider2D coll) {
    }
	
    void OnTriggerExit2D(Collider2D coll) {
    }
}
