/*
 * Settings for a looping challenge level: direction flags, x and y displacement, a distance before
 * looping and a set of tilemaps, plus the plane, line, last distance and tilemap index it tracks.
 * All methods, Listen included, are empty.
 */
using UnityEngine;
using RENROREX.Signals;
using RENROREX;

public class ChallegeMode : MonoBehaviour, IChainListener
{
	public bool sideWays;
	public bool upWards;
	public bool DownWards;
	
	public int displacementX;
	public int displacementY;

	public int distanceBeforeLoop;

    public GameObject[] tilemaps;

    GameObject Cplane;
    GameObject line;
    float distanceOld;
    int tilemapNumber;

    #region Singleton

    private static ChallegeMode _instance;

    #endregion

    void Start() {
    }

    void Update()
    {
    }

    private void GenerateLoop() {
    }

    private void MoveTileMaps() {
    }

    private void ResetTileMapPos() {
    }

    private void SetLinePos() {
    }

	#region SIGNALING
	
	public void Listen<T>(T message)
	{
	}
	#endregion
}
