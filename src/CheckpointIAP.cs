/*
 * Holds activate and unlock animators and flags for owned and played. ResetAnimation clears owned,
 * and the other methods are empty.
 */
using UnityEngine;
using RENROREX.Signals;

public class CheckpointIAP : MonoBehaviour
{
	public tk2dSpriteAnimator activateAnim;
	public tk2dSpriteAnimator unlockAnim;

	private bool _owned;
    private bool _played;

	private void ResetAnimation()
	{

		//If owned, don't play activate anymore
		_owned = false;
	}

	public void PlayAnimation()
	{

	}

	public void SetOwned(bool owned)
	{

	}
}
