/*
 * Serializable pair of a service name and whether that service is enabled.
 */
using System;

[Serializable]
public class MilenorServiceConfigurationEntry
{
    public string ServiceName;
    public bool IsEnabled;
}
