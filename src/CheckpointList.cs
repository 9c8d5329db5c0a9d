using System.Collections.Generic;
using UnityEngine;
using RENROREX;
using RENROREX.Signals;
using RENROREX.Misc;

/// <summary>
/// The level must have atleast 2 safezones. The first safezone need to set to same point with checkpointplane.
/// </summary>
public class CheckpointList : MonoBehaviour, IChainListener
{
    public safezone[] Safezones;
    /// <summary>
    /// false keeps debug prints off.
    /// </summary>
    private bool PRINTS = false;

    //0 == first, collectableList.Count-1 == last
    public GameObject m_firstCheckpointPrefab;  //"CheckpointPlaneFirstCollider"
    public GameObject m_lastCheckpointPrefab;   //"CheckpointPlaneLastCollider"

    private GameObject m_checkpointAnimation;   //"CheckpointAnimation"
    /// <summary>
    /// Keyed by checkpoint index: 0 is the first and the highest index is the last.
    /// </summary>
    private Dictionary<int, GameObject> m_checkpoints;   //Checkpoints

    private bool debugplaymode = false;
    void Awake()
    {
    }

    /// <summary>
    /// Built per stage id; SaveCheckpoints writes under a separate prefID.
    /// </summary>
    private void InitCheckpoints(string stageId)
    {
    }

    public void SaveCheckpoints(string prefID)
    {
    }
    #region SIGNALING

    public void Listen<T>(T message)
    {
    }

    #endregion
}
