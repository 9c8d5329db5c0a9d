/*
 * Stats menu. ShowMenu refreshes the dynamic decoration layout with random placement turned off.
 */
using System;
using RENROREX.Achievements;
using UnityEngine;
using RENROREX.Signals;

public class ScreenStats : MenuBase
{
	private bool addAchievementContainer= true;
	public GameObject achievementContainer;

	public tk2dSpriteAnimator googlePlayAndGC;

	public GameObject googlePlayLeaderboards;

	public override void Awake()
	{
		base.Awake();

		_wantedScreenSize = new Vector2( 800, 480 );
	}

	public override void ShowMenu()
	{
		base.ShowMenu();

		DynamicDecoration.UpdateSettings	updateSettings = new DynamicDecoration.UpdateSettings();
		updateSettings._randomPositionAndRotation = false;
		GameRoot.UpdateDynamicLayout(updateSettings);
	}
	
	public override void HideMenu()
	{
		base.HideMenu();
	}
	
	static Action<bool> loginDelegateGPGS;
	static Action<bool> loginDelegateGC;
	/// <summary>
	/// Both static loaders leave the authenticated flag unused and call DefaultSocial directly.
	/// </summary>
	private static void LoadAchievements(bool authenticated)
	{
		DefaultSocial.LoadAchievements();
	}
	private static void LoadSocial(bool authenticated)
	{
		DefaultSocial.LoadSocial();
	}
}
