/*
 * References and timings for the on-screen coin and bolt counters: total texts, rising change
 * texts, backgrounds, and a collider area for collecting upcoming coins. Every method, Listen
 * included, has an empty body.
 */
using UnityEngine;
using RENROREX;
using RENROREX.Signals;
using RENROREX.Misc;

public class CoinsUI : MonoBehaviour, IChainListener
{
    #region Variables

    public NumberText textTotalCoins;
    public GameObject upcomingCoins; // Collider area to collect all upcoming coins
    public GameObject textChangedCoins;
    public GameObject textChangedBolts;

    public GameObject coinsBG;
    public GameObject boltBG;

    public NumberText textTotalBolts;

    /// <summary>
    /// Collected coins, total value for coin near collect. Resetted after collect ui disappears
    /// </summary>
    private int m_coinsCollected = 0;

    /// <summary>
    /// The counter is meant to stay visible for 2 seconds, and the change text rises over 1 second.
    /// </summary>
    private const float COINS_UI_VISIBLE_TIME = 2.0f;
    private const float COINS_CHANGED_VALUE_RISING_TIME = 1.0f;
    private float m_coinCollectTimer;

    private const float COIN_SAVE_FRAME_TIME = 0.4f;

    /// <summary>
    /// The five display states a caller can pass to ShowCoins.
    /// </summary>
    public enum CoinsState { Normal, Collect, Lose, Shop, Crash }

    /// <summary>
    /// The coin and bolt move factors start with opposite signs, 1 and -1.
    /// </summary>
    int moveMod = 1;
    int moveModBolts = -1;
    tk2dSpriteAnimator upcomingCoinsAnim = null;

	#endregion
	
	void Awake ()
	{
	}

	// Use this for initialization
	void Start ()
	{
	}

	void Update ()
	{
	}

	public void ShowBolts(bool enable, int amount) {
	}

	/// <summary>
	/// amount defaults to -1 when the caller leaves it out.
	/// </summary>
	public void ShowCoins(bool fade, CoinsState state, int amount = -1) {
	}

	#region coinsCTRL
	void ShowRisingCounterCoins(string text)
	{
	}

    public void ShowRisingCounterBolts(string text) {
    }

	void HideChangedTextCoins()
	{
	}

    void HideChangedTextBolts() {
    }
    
    public void FadeCoinsFromScreen()
    {
    }

	void UpdateText (int upcomingCounter = 0)
	{
	}
	#endregion

	#region SIGNALING
	
	public void Listen<T>(T message)
	{
	}
	#endregion
}
