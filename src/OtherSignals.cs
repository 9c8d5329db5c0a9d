/*
 * Declares messages for coin count changes, regenerated-coin saves, plane resets and invites.
 */
using UnityEngine;
using RENROREX.Signals;

//COIN SIGNALS
public class CoinCountChanged
{
	public CoinCountChanged() {}
}

public class CoinsRegeneratedSave
{
	private int _count;
	
	public CoinsRegeneratedSave(int count) { _count = count; }
}

public class PlaneReset
{
	public PlaneReset(Vector3 pos)
	{

	}

	public Vector3 Position
	{
		get; private set;
	}
}

public class InviteToFacebook
{
	public InviteToFacebook() {}
}
