/*
 * LoadedSave is a mutable snapshot of stage progress and plane state in public fields; the other
 * two classes are empty load-complete messages.
 */
using UnityEngine;

public class LoadedSave 
{
	public int 		CurrentStage;
	public float 	FlightDistance;
	public float 	StageDistance;
	public float 	PlaneAngularVelocity;
	public bool 	StageActive;
	public bool 	Crashed;
	public int      Crashes;
}

public class StageManagerLoaded
{
	public StageManagerLoaded() { }
}

public class PlayerDataLoaded
{
	public PlayerDataLoaded() { }
}
