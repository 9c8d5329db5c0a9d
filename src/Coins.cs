/*
 * Keeps two maps from id to object, one for a stage's coins and one for coins coming up ahead. Its
 * methods and Listen are empty.
 */
using System.Collections.Generic;
using UnityEngine;
using RENROREX;
using RENROREX.Signals;
using RENROREX.Misc;

public class Coins : MonoBehaviour, IChainListener
{
    private bool PRINTS = false;
	
    private Dictionary<int, GameObject> m_collectables;   //Coins
    private Dictionary<int, GameObject> m_upcoming; //Appearing coins in 200 m distance

	void AddUpcomingCollectable(int id, GameObject collectable)
	{
	}
	
	void ClearUpcomingCollectables(bool collected)
	{
	}
	
	void InitCollectables(string stageId)
	{
	}

    void SaveCollectables(string prefID)
    {
    }

	#region SIGNALING
	
	public void Listen<T>(T message)
	{
	}
	
	#endregion
}
