/*
 * Component for one coin or bolt. It reads the player's coin total from player data through a
 * static property and keeps the coin magnet state. The level-based CoinMagnetActivate sets the
 * magnet level and start x only on the first activation. The bool overload switches the magnet on
 * only while the game is not paused, and otherwise clears it. Listen turns the magnet off on pause
 * and back on at resume, using magnetActivated to remember that it was on.
 */
using System;
using UnityEngine;
using RENROREX;
using RENROREX.Signals;
using RENROREX.Misc;

public class Collectables : MonoBehaviour, IChainListener {

    private const float COLLECTED_ALPHA = 0.4f;
    private const float RETURN_SPEED = 30.0f;

 	/// <summary>
 	/// Limited to 0–100 in the inspector.
 	/// </summary>
 	[Range(0,100)]
    public int coinNumber = 10;

    public bool isBolt = false;

    /// <summary>
    /// The player's coin total.
    /// </summary>
    public static int Coins { get { return GameRoot.GetPlayerData().Coins; } }

    // Coin magnet
    private bool coinMagnet;
    private int coinMagnetLevel;
    private GameObject silhouette;
    private float magnetStartX;
    private bool triggered;
    private bool stopFollowing;
    private bool gamePaused;
    private bool magnetActivated;

    private GameObject brandedCoin;
    private bool m_isCollected;

    private BubbleSignal _signal;

    private FlyController plane;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

	}

	public bool IsCollected {
	    get { return m_isCollected; }
	    set { m_isCollected = value; }
	}

	public void CoinMagnetActivate(int level) {
        
        if(coinMagnet != true) {
			// For example, plane level 2 with level 1 gives 2 + 1 + 1 = 4. Later calls while the
			// magnet is on keep the first level and start x.
			coinMagnetLevel = Planes.CurrentPlaneLevel+1+level;
            // The magnet range starts 25 units to the left of the coin.
            magnetStartX = this.transform.position.x -25;
        }

        coinMagnet = true;
        LogMagnet();
	}

    public void CoinMagnetActivate(bool onOff) {
        
        // A true request during a pause falls through to the else branch. magnetActivated is set
        // to true but coinMagnet is cleared, so the resume handler turns the magnet back on.
        if(onOff == true && !gamePaused) {
            magnetActivated = onOff;
            coinMagnet = onOff;
        }
        else {
            magnetActivated = onOff;
            ResetMagnet();
        }
        LogMagnet();
    }

	void OnTriggerEnter2D()
	{
	}
	
    public void ReturnCoin() {
        EnableCollision();
    }
    
	private void EnableCollision()
	{
        m_isCollected = false;
        // Needs a Collider2D on the same object.
        GetComponent<Collider2D>().enabled = true;
        LogMagnet();
	}
    
    public void Collect() {
    }

    private void ResetMagnet() {
        coinMagnet = false;
    }

    private void LogMagnet() {
        // Only debug builds log this.
        if(Debug.isDebugBuild)
            Debug.Log(name + ": magnet " + (coinMagnet ? "on" : "off") + ", level " + coinMagnetLevel + ", from x " + magnetStartX + ", collected " + m_isCollected);
    }

    #region SIGNALING
    
    public void Listen<T>(T message)
    {
        if(message is PauseGameEvent) {
            gamePaused = true;
            
            if(magnetActivated == true) {
                CoinMagnetActivate(false);
                // CoinMagnetActivate(false) has just set magnetActivated to false. It is set back
                // to true here so that ResumeGameEvent will restore the magnet.
                magnetActivated = true;
            }
        }
        else if(message is ResumeGameEvent) {
            gamePaused = false;

            if(magnetActivated == true) {
                // gamePaused is already cleared, so this call takes the branch that switches the
                // magnet on.
                CoinMagnetActivate(true);
            }
        }
    }
    #endregion
}
