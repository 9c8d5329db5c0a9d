/*
 * Declares the messages sent when the plane crashes, reaches, lands on, buys, unlocks or opens a
 * checkpoint, when a level is bought and when the buy menu opens for a checkpoint. PlaneCrashed
 * exposes its crash count through a property with a private setter. The checkpoint and level
 * messages keep their values in private fields.
 */
using UnityEngine;

/* signal for plane crash */
public class PlaneCrashed
{
	/// <summary>
	/// Backing field for CrashCount, written only through the private setter that the constructor
	/// calls.
	/// </summary>
	private uint _crashCount;
	
	public PlaneCrashed(Vector3 crashPosition, uint crashCount) { this.CrashCount = crashCount; }
	
	public uint CrashCount 
	{
		get { return _crashCount; }
		private set { _crashCount = value; }
	}

}


/* signal for when checkpoint is reached */
public class CheckpointReached
{
	safezone _checkpoint;
	
    public CheckpointReached(safezone s, Vector3 pos)
    {
    }
}

public class CheckpointLanded
{
	safezone _checkpoint;
	safezone _checkpointLast;
	
	public CheckpointLanded(safezone s, safezone last) { }
}


public class CheckpointBought
{
	safezone _checkpoint;
	bool _withAdd;
	
	public CheckpointBought(safezone s, bool withAdd) { }
}


public class CheckpointRewardWathed
{
	safezone _checkpoint;
	
	public CheckpointRewardWathed(safezone s) { }
}

public class CheckpointOpened
{
	safezone _checkpoint;
	
	public CheckpointOpened(safezone s) { }
}

public class LevelBought
{
	int _cost;
	string _stageId;
	
	public LevelBought(int c, string stage) { _cost = c; _stageId = stage; }
}

public class OpenBuyMenuForCheckpoint
{
    safezone _checkpoint;

    public OpenBuyMenuForCheckpoint(safezone s) { _checkpoint = s; }
}
