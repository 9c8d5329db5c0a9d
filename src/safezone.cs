using UnityEngine;
using RENROREX.Signals;

/// <summary>
/// A stage checkpoint with flag, line and text animation, purchase and reached state.
/// </summary>
public class safezone : MonoBehaviour, IChainListener {
    /// <summary>
    /// First and Last mark the stage ends; StageInfo.CheckpointsInStage counts neither.
    /// </summary>
    public enum CheckpointType {
        Normal,
        First,
        Last,
    }

    // Checkpoint label
    public string CheckpointName;

    // Number of the checkpoint
    [Range(0, 100)]
    public int checkpointNumber;

    // Is checkpoint able to be bought
    public bool isPayable;

    // Checkpoint is bought
    public bool isBought;

    // Is the opening dialog shown?
    public bool isBuyMenuOpened;

    public CheckpointType m_type;

    // the plane collides with this object (There is  a PolygonCollider2D at the moment)
    GameObject flag;

    // Is the checkpoint reached?
    bool checkPointReached;

    // Has the flag started raising
    bool flagUp;


    public GameObject coinPrefab;
    GameObject checkPointLine;
    float checkpointlineanimation;
    float checkPointTextYOrginal;
    /// <summary>
    /// Stops the buy popup from reopening at once.
    /// </summary>
    float m_showPopUpAgainTimer = 0;

    GameObject flagPole;
    GameObject checkPointText;
    BubbleSignal _signal;

    /// <summary>
    /// Set by other classes; only this class reads it.
    /// </summary>
    public int Price { set; private get; }
    
    // Use this for initialization
    void Start () {
    }
	
	// Update is called once per frame
	void Update () {
    }

    void OpenCheckpoint() {
    }

    void CloseCheckpoint() {
    }

    public void SetCheckpointReached() {
    }

    void Reached() {
    }

    public void BuyCheckpoint(bool open) {
    }

    #region Signals
    // Handle auto updating signal
    public void Listen<T>(T message)
    {
    }

    #endregion
}
