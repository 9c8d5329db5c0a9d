using UnityEngine;
using RENROREX.Signals;
using RENROREX.Misc;

public class Apprater : MonoBehaviour {
	
	private BubbleSignal signal;

	// Use this for initialization
	void Start () {
		// Taken from the shared injector in Start, so it is null until Start has run.
		signal = DefaultInjections.injector.GetInstance<BubbleSignal>();
	}
    
	// Update is called once per frame
	void Update () {
	}
	
	void OnApplicationPause(bool hidden)
	{
	}

	private void InitializeExit()
	{
	}
	
    private void ExitApplication()
    {
    }
	
    private void PreExit()
    {
    }
    
}
