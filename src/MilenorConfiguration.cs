using UnityEngine;
using System;


using Milenor;

/// <summary>
/// Client options which include definition and service backend used
/// </summary>
[Serializable]
public class MilenorConfiguration
{
	public enum ClientDefinition
	{
		DefinitionUniversal,
		DefinitionSD,
		DefinitionHD
	}

	public enum ServiceBackend
	{
		Production,
		Staging,
		Development
	}

	/// <summary>
	/// No initializer, so the backend defaults to Production, the first enum member.
	/// </summary>
	public ServiceBackend serviceBackendToUse;
	public ClientDefinition definition = ClientDefinition.DefinitionUniversal;
	
	/// <summary>
	/// These strings start empty, not null.
	/// </summary>
	public string clientVersion = "";
	public string buildId = "";
	public string locale = "";
	public string distributionChannel = "";

	/// <summary>
	/// The identity server of the chosen backend, from the manager's server URLs.
	/// </summary>
	public string serverUrl
	{
		get
		{
			switch (serviceBackendToUse)
			{
				case ServiceBackend.Staging: return MilenorManager.stagingServerUrl;
				case ServiceBackend.Development: return MilenorManager.developmentServerUrl;
				default: return MilenorManager.productionServerUrl;
			}
		}
	}
}
