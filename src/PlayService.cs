/*
 * A MonoBehaviour with a signal field, a static Instance property and an empty Start.
 */
using UnityEngine;
using RENROREX.Signals;

public class PlayService : MonoBehaviour {
	
    private BubbleSignal _signal;

    public static PlayService Instance { get; private set; }

	// Use this for initialization
	void Start ()
    {
	
	}
}
