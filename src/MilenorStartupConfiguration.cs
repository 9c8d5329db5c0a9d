using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the service configuration entries used at startup.
/// </summary>
public class MilenorStartupConfiguration : ScriptableObject
{
	public static readonly string CONFIGURATION_DEFAULTNAME;

	public static readonly string CONFIGURATIONS_PATH = null;

	/// <summary>
	/// Unity serializes this public field into the asset, so renaming it loses entries already
	/// saved in existing configuration assets.
	/// </summary>
	public List<MilenorServiceConfigurationEntry> ConfigurationEntries;

	public MilenorStartupConfiguration()
	{
	}
}
