using System;

using Milenor;

/// <summary>
/// Client credentials which include Client ID and Client Secret.
/// Populated through JSON after registering the game in Dev Portal
/// </summary>
[Serializable]
public class MilenorClientCredentials
{
	/// <summary>
	/// Kept public so serialization can fill them from the credentials JSON.
	/// </summary>
	public string ClientID;
	public string ClientSecret;
}
