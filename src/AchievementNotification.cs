/*
 * A listener with a trophy animator field. ShowNotification and Listen are empty, so it ignores
 * every message.
 */
using UnityEngine;
using Newtonsoft.Json;
using RENROREX.Achievements;
using RENROREX.Signals;

public class AchievementNotification : MonoBehaviour, IChainListener {

	public tk2dUISpriteAnimator trophy;

	void ShowNotification (RENROREX.Achievements.Achievement ach)
	{
	}
        
	#region SIGNALING

	public void Listen<T> (T message)
	{
	}
	#endregion
}
