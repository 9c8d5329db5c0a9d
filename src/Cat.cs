/*
 * A menu cat with idle and meow animation names, a state machine with two states, and a clip count
 * of 16. Every method body is empty.
 */
using UnityEngine;
using RENROREX.Misc;

public class Cat : MonoBehaviour {

	private const int numClips = 16;

	/// <summary>
	/// Public, so both animation names can be changed in the inspector from these defaults.
	/// </summary>
	public string idleAnimName = "menu_idle";
	public string meowAnimName = "menu_meow";

	private bool achievementSend = false;

	private tk2dUISpriteAnimator animator;
	private AudioSource audioSource;

	private FSM fsm;
	private AudioClip[] catClips;

	private FSM.State idle;
	private FSM.State meow;

	// Use this for initialization
	void Start () {
	}

	private void CreateFSM() {
	}

	// Update is called once per frame
	void Update () {
	}
	
	public void OnItemClicked (tk2dUIItem menuItem) {
	}

	void Idle(FSM.State s) {
	}

	void Meow(FSM.State s) {
	}

	void MeowEnd(FSM.State s) {
	}

	void OnAnimEnd (tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip) {
	}

}
