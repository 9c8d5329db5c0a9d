/*
 * Keeps one Settings instance: the first Awake claims the static slot and any later instance
 * destroys its GameObject. Start upgrades stored settings and then saves PlayerPrefs. Update
 * dispatches SettingsChanged every frame once the signal has been found.
 */
using UnityEngine;
using RENROREX.Signals;
using RENROREX.Misc;

public class Settings : MonoBehaviour
{
	private const int SOFTLAUNCH_VERSION = 3;
	private const int SETTINGS_VERSION = 8;

	private bool		_sfxEnabled;
	private bool		_musicEnabled;	
	public bool SettingsUpdated=false;
	public int AwardedCoinsWhenUpdating;

	public bool SfxEnabled
	{
		set { _sfxEnabled = value; }
	}
	
	public bool MusicEnabled
	{
		set { _musicEnabled = value; }
	}

	private BubbleSignal _signal;

	static Settings _instance;

	void Awake()
	{
		_signal = DefaultInjections.injector.GetInstance<BubbleSignal>();
		if (_instance == null)
		{
			_instance = this;
		}
		else
		{
			Destroy(gameObject);
		}
	}
	
	void Start()
	{
		UpgradeSoftlaunchSettings();
		Save();
	}

	private void UpgradeSoftlaunchSettings()
	{
		
		if(Debug.isDebugBuild)
			Debug.LogError("UpgradeSoftlaunchSettings");
		
		PlayerData   playerData = GameRoot.GetPlayerData();
		
		// A stored soft-launch version other than 3, including the -1 returned when none is
		// stored, grants 3999 coins. Only when that version matches does a settings version other
		// than 8 grant 2000. A fresh install therefore gets 3999; a player with 3 and 7 stored
		// gets 2000.
		if(PlayerPrefs.GetInt("SOFT_LAUNCH_VERSION",-1)!= SOFTLAUNCH_VERSION )
		{
			if(Debug.isDebugBuild)
				Debug.LogError("ver1");
			playerData.ModifyCoinCount( 3999, false);
			SettingsUpdated = true;
			AwardedCoinsWhenUpdating = 3999;
			if(!GameTracking.Instance().IsTrackedFromFirstInstall())
				GameTracking.Instance().SendSoftUpdate(SOFTLAUNCH_VERSION);
		}
		else
		{
			if(PlayerPrefs.GetInt("SETTINGS_VERSION",-1)!=SETTINGS_VERSION)
			{
				if(Debug.isDebugBuild)
					Debug.LogError("ver2");
				playerData.ModifyCoinCount( 2000, false);
				SettingsUpdated = true;
				AwardedCoinsWhenUpdating = 2000;
				
				if(!GameTracking.Instance().IsTrackedFromFirstInstall())
					GameTracking.Instance().SendSoftUpdate(SETTINGS_VERSION);
			}
		}
		
		// Both versions are written unconditionally, so each grant happens once and the next
		// launch finds both values matching.
		PlayerPrefs.SetInt ("SOFT_LAUNCH_VERSION", SOFTLAUNCH_VERSION);
		PlayerPrefs.SetInt("SETTINGS_VERSION",SETTINGS_VERSION);
	}


	void Update()
	{
		if(_signal!=null)
			_signal.Dispatch( new SettingsChanged() );
	}
	
	public void Save()
	{
		PlayerPrefs.Save();
	}
}
