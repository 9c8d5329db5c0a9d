using UnityEngine;
using RENROREX.Signals;

public class GameCenter : MonoBehaviour {

    private BubbleSignal _signal;

    public GameCenter Instance { get; private set; }

	// Use this for initialization
	void Start () {
	
	}
}
