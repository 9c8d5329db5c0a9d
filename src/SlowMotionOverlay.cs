/*
 * Fades its sprite's alpha by 15 per second, in while fadeIn is set and out once fadeOut is set;
 * at 60 frames per second that is 0.25 per frame. Activate shows the HUD elements and plays the
 * enter sound. DeActivate hides them, plays the exit sound and destroys the object. DestroyEffect
 * makes the sprite fully transparent.
 */
using UnityEngine;
using RENROREX.Signals;

public class SlowMotionOverlay : MonoBehaviour
{
	private bool fadeIn = true;
	private bool fadeOut;
	public AudioClip enterSound;
	public AudioClip exitSound;
	public GameObject c1;
	private GameObject mainCamera;
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		if (fadeIn && !fadeOut)
			this.GetComponent<SpriteRenderer>().color += new Color(0,0,0, 15 * Time.deltaTime);
		else if (fadeOut)
			this.GetComponent<SpriteRenderer>().color -= new Color(0,0,0, 15 * Time.deltaTime);
	}
	
	public void Activate()
	{
		GameRoot.GetGameHUD().SetShowHUDElements(true,false);
		SoundEffects.PlayOneShot(enterSound);	
		fadeIn = true;
		fadeOut = false;
	}
	
	public void DeActivate()
	{
		GameRoot.GetGameHUD().SetShowHUDElements(false,false);
		SoundEffects.PlayOneShot(exitSound);	
		fadeOut = true;
		Destroy(this.gameObject);
	}
	
	public void DestroyEffect()
	{
		this.GetComponent<SpriteRenderer>().color = new Color(1,1,1,0);
	}

}
