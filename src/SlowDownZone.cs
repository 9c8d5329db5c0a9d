/*
 * Trigger zone that drives a slow-down amount. Before the trigger it decays by 0.3 per second down
 * to 0.3, and after TriggerActivate it rises by 0.15 per second. Once TriggerDeactivate has run,
 * which also decelerates the plane, it rises by 0.2 per second; from 0.6 that takes about 2
 * seconds to reach 1. At 1 the zone ends slow motion, destroys itself and restores a time scale of
 * 1. It also forwards ResolutionChanged messages from the stage signal to the plane control.
 */
using UnityEngine;
using RENROREX.Signals;

public class SlowDownZone : MonoBehaviour,IChainListener,ITriggerTarget
{
	private bool slowDownStart=false, slowDownEnd=false;
	private float slowDownAMount =1.0f;
	private AudioSource rootAudio;
	public bool zoneEnabled = true;
	
	// Use this for initialization
	void Start ()
	{
		BubbleChain.global.GetSignal<BubbleSignal>(BubbleSettings.STAGE_SIGNAL).AddListener(this);
		rootAudio = GetComponent<AudioSource>();
	}

	void OnDestroy ()
	{
		// Removes the listener added in Start, so a destroyed zone no longer receives stage
		// messages.
		BubbleChain.global.GetSignal<BubbleSignal>(BubbleSettings.STAGE_SIGNAL).RemoveListener(this);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (zoneEnabled)
		{
			if (slowDownStart && !slowDownEnd)
			{
				slowDownAMount += 0.15f * Time.deltaTime;
			}
			else if(slowDownAMount > 0.3f && !slowDownEnd)
			{
				slowDownAMount -= 0.3f * Time.deltaTime;
			}
			if(slowDownEnd)
			{
			if(slowDownAMount < 1)
				slowDownAMount += 0.2f * Time.deltaTime;
			else
				DestroyOverlay();
			}
		}
	}
	
	public void TriggerActivate ()
	{
		slowDownStart = true;
	}
	
	public void TriggerDeactivate ()
	{
		slowDownEnd = true;
		GameRoot.GetPlaneControl().Decelerate();
	}

	private void DestroyOverlay()
	{
		GameRoot.GetPlaneControl().SlowMotionDestroy();

		Destroy(gameObject);
		// Destroy takes effect at the end of the frame, so these resets and the time-scale restore
		// still run.
		slowDownStart = false;
		slowDownEnd = false;
		Time.timeScale = 1;
	}

	public void Listen<T>(T message)
	{
		if(message is ResolutionChanged && GameRoot.GetPlaneControl() != null)
		{
			GameRoot.GetPlaneControl().SlowMotionResolucionChange();
		}
	}

}
