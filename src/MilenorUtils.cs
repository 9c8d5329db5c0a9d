using UnityEngine;
using System.Runtime.InteropServices;

/// <summary>
/// This is a collection of utilities that can be used to obtain extra-information or test.
/// </summary>
public class MilenorUtils
{
	/// <summary>
	/// The name and URL are marshalled as plain strings, so a null argument reaches native code as
	/// a null pointer.
	/// </summary>
	[DllImport("__Internal", EntryPoint="_milenor_overwriteServiceConfiguration")]
	private static extern void _milenor_overwriteServiceConfiguration(string name, string url);

	/// <summary>
	/// Replaces the service URL during the lifetime of the active application. NOT FOR RELEASE.
	/// 
	/// Warning: Developer only and is not persisted between invocations.
	/// </summary>
	/// <param name="name">Name of the service</param>
	/// <param name="url">URL to replace</param>
	public static void OverwriteServiceConfiguration(string name, string url)
	{
		_milenor_overwriteServiceConfiguration(name, url);
	}
}
