/*
 * Holds an array of sound clips. Collect does nothing.
 */
using UnityEngine;

public class BrandedCollectable : MonoBehaviour {

	public AudioClip[] sounds;

	public void Collect()
	{
	}
}
