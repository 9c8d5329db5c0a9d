/*
 * Runs the shop menu: it shows or hides the purchase and collect widgets, grants currency when a
 * purchase succeeds, and drives the Milenor login, billing and wallet callbacks. Awake registers
 * the screen on the shared shop signal and attaches the Milenor handlers, and OnDestroy detaches
 * them again. Start calls InitializeShop, which requests billing only if
 * MilenorInitialization.LoginSuccess is already true. When billing initialization succeeds, the
 * screen fetches the wallet, consumes saved purchases and asks the game HUD to fetch. Currency
 * arrives by two routes: Listen grants fixed amounts for each ShopBuySuccess, and
 * onFetchWalletSuccess grants bundles for any wallet increase beyond Root._consumedCommonCoin.
 */
using System;
using System.Collections.Generic;
using RENROREX.Signals;
using UnityEngine;

/// <summary>
/// Implements IChainListener so that the shop signal can deliver its messages to Listen.
/// </summary>
public class ScreenShop : MenuBase, IChainListener
{
	//BUY & COLLECT BUTTONS
	public GameObject		_collectCoinsButton;
	public GameObject		_adDisabledButton;
	public GameObject		_buyDisabledButton;
	public GameObject		_buyWaiting;

	//TIMER
	public TextMesh			m_etaTimerText;
	public TextMesh			_regenMainText;
	public tk2dSpriteAnimator _regenAnimator;
	
	//PART 1 ITEMS
	public GameObject		_buyItem1;
	public GameObject		_buyItem2;
	public TextMesh			_buyItem1Text;
	public TextMesh			_buyItem2Text;
	public tk2dSpriteAnimator _buyItem1Animator;
	public tk2dSpriteAnimator	_buyItem2Animator;

	//PART 2 ITEMS
	public GameObject		_buyItem3;
	public GameObject		_buyItem4;
	public TextMesh			_buyItem3Text;
	public TextMesh			_buyItem4Text;
	public tk2dSpriteAnimator _buyItem3Animator;
	public tk2dSpriteAnimator	_buyItem4Animator;

	//PART 3 ITEMS
	public GameObject		_buyItem5;
	public GameObject		_buyItem6;
	public TextMesh			_buyItem5Text;
	public TextMesh			_buyItem6Text;
	public tk2dSpriteAnimator _buyItem5Animator;
	public tk2dSpriteAnimator _buyItem6Animator;

	private BubbleSignal	_shopSignal;

	public GameObject		debugCoinsButton;
    public TextMesh         adTimerText;
    public GameObject       adButtonText;

    //MILENOR SHOP
    protected MilenorIdentity.ErrorCode _errorCode = MilenorIdentity.ErrorCode.UnknownError;
    /// <summary>
    /// Filled by reference in InitializeShop; this class only logs its userName.
    /// </summary>
    protected MilenorIdentity.Credentials _userCredentials = new MilenorIdentity.Credentials();
    protected static List<MilenorPayment.Product> _products = new List<MilenorPayment.Product>();
    private static Stack<MilenorPayment.Purchase> _purchases = new Stack<MilenorPayment.Purchase>();
    private static string _currentProvider = "unityxiab";
    private static string _productPrefix = "";
    private static bool isConnecting = false;
    
	//TIMER RESTART
    private float initCheckTimer = 15.0f;
    private float checkTime = 3.0f;
 
    /// <summary>
    /// Combined with Debug.isDebugBuild in Update, so setting it shows the debug coins button in
    /// release builds too.
    /// </summary>
    private bool cheats = false;

    //AD POS
    public MeshRenderer adPositioning;
    
    //AD REWARD
    private bool adsInitialized = false;

    private float _buyWaitingTimer;


	/// <summary>
	/// Base setup runs first. The collect, ad-disabled and waiting widgets are then hidden, and the
	/// screen subscribes to decoration updates, the shop signal and the Milenor callbacks.
	/// OnDestroy undoes these subscriptions.
	/// </summary>
	public override void Awake()
	{
		base.Awake();

		_wantedScreenSize = new Vector2( 800, 480 );

        m_etaTimerText.text = Localization.Get("SHOP_TIMER_TEXT");

		DynamicDecoration._updateDynamicSettings += UpdateDecorations;
        // The collect button starts hidden with its collider off so it cannot be tapped; SetPrizes
        // turns both back on.
        _collectCoinsButton.GetComponent<Collider>().enabled = false;
        _collectCoinsButton.SetActive(false);
        _adDisabledButton.SetActive(false);

        _buyWaiting.SetActive(false);

        // The shop signal carries both the outgoing ShopBuy requests and the ShopBuySuccess
        // replies. Adding this screen as a listener is what routes those replies to Listen.
        _shopSignal = BubbleChain.global.GetSignal<BubbleSignal>(BubbleSettings.SHOP_SIGNAL);
		_shopSignal.AddListener(this);

        //MILENOR INIT
        MilenorAnalytics.AddHandlerInitialize(onInitializeSuccess);
        MilenorAnalytics.AddHandlerInitializeProgress(onInitializeProgress);
        MilenorAnalytics.AddHandlerInitializeError(onInitializeError);

        MilenorIdentity.AddHandlerLoginSuccess(OnMilenorLogin);
        MilenorIdentity.AddHandlerLoginError(OnMilenorLoginError);
        MilenorIdentity.AddHandlerLogoutSuccess(OnMilenorLogout);

        MilenorPayment.AddBillingInitializeHandlerOnComplete(onInitializeSuccess);
        MilenorPayment.AddBillingInitializeHandlerOnProgress(onInitializeProgress);
        MilenorPayment.AddBillingInitializeHandlerOnError(onInitializeError);

        MilenorPayment.AddBillingPurchaseHandlerOnProgress(OnPurchaseProgress);
        // Purchase errors go to the same logging handler as purchase progress, so a failed
        // purchase only produces a log line here.
        MilenorPayment.AddBillingPurchaseHandlerOnError(OnPurchaseProgress);

        // A completed consume is what triggers the wallet fetch after RecoverPurchases; see
        // OnRestorePurchaseComplete.
        MilenorPayment.AddBillingConsumeHandlerOnComplete(OnRestorePurchaseComplete);
        MilenorPayment.AddBillingConsumeHandlerOnProgress(OnRestorePurchaseProgress);

        MilenorPayment.AddWalletHandlerOnComplete(onFetchWalletSuccess);
        MilenorPayment.AddWalletHandlerOnError(onFetchWalletError);
	}

    /// <summary>
    /// Start is the only caller of InitializeShop, so billing is requested only if login had
    /// already succeeded when this Start runs.
    /// </summary>
    private void Start()
    {
        //INVOKE INITIALIZATION HERE
        InitializeShop();
    }

	/// <summary>
	/// Undoes the Awake subscriptions so that a destroyed screen receives no decoration updates,
	/// shop messages or Milenor callbacks.
	/// </summary>
	public void OnDestroy()
	{
		DynamicDecoration._updateDynamicSettings -= UpdateDecorations;
		_shopSignal.RemoveListener(this);

        // Awake's handlers; analytics and billing both added the initialize ones.
        MilenorPayment.ProcessInitializeSuccess -= onInitializeSuccess;
        MilenorPayment.ProcessInitializeSuccess -= onInitializeSuccess;
        MilenorPayment.ProcessInitializeProgress -= onInitializeProgress;
        MilenorPayment.ProcessInitializeProgress -= onInitializeProgress;
        MilenorPayment.ProcessInitializeError -= onInitializeError;
        MilenorPayment.ProcessInitializeError -= onInitializeError;

        MilenorIdentity.LoggedIn -= OnMilenorLogin;
        MilenorIdentity.LoginError -= OnMilenorLoginError;
        MilenorIdentity.LoggedOut -= OnMilenorLogout;

        MilenorPayment.ProcessPurchaseProgress -= OnPurchaseProgress;
        MilenorPayment.RemoveBillingPurchaseHandlerOnError(OnPurchaseProgress);

        MilenorPayment.RemoveBillingConsumeHandlerOnComplete(OnRestorePurchaseComplete);
        MilenorPayment.ProcessRestoreProgress -= OnRestorePurchaseProgress;

        MilenorPayment.ProcessFetchWalletSuccess -= onFetchWalletSuccess;
        MilenorPayment.ProcessFetchWalletError -= onFetchWalletError;
	}

    /// <summary>
    /// Makes the collect-coins button visible and tappable, reversing what Awake and ShowMenu do to
    /// it.
    /// </summary>
    private void SetPrizes()
    {
        _collectCoinsButton.GetComponent<Collider>().enabled = true;
        _collectCoinsButton.SetActive(true);
    }
	
	public override void Update()
    {
		base.Update();


        // Checked every frame until the ads system reports that it is initialized; the latch then
        // stops any further reports.
        if (GameRoot.GetAdsSystem().IsInitialized() && !adsInitialized)
        {
            GameTracking.Instance().SendNewAdsStatus(GameRoot.GetAdsSystem().AvailableNetworks());
            adsInitialized = true;
        }

		// Unity treats a missing or destroyed object as false, so the toggle is skipped when no
		// debug button is assigned. The non-short-circuit | gives the same result as || for two
		// bools.
		if(debugCoinsButton)
			debugCoinsButton.SetActive(Debug.isDebugBuild | cheats);
	}

	/// <summary>
	/// Shows a timer string supplied by the caller. ShowMenu puts the localized SHOP_TIMER_TEXT
	/// label back on every opening.
	/// </summary>
	public void UpdateRegen( string timer )
	{
		m_etaTimerText.text = timer;
	}

	/// <summary>
	/// Resets the shop to its entry state on every opening. It restores the timer label, hides the
	/// collect and disabled-buy buttons, lays out decorations without random placement, and shows
	/// or hides the boost items.
	/// </summary>
	public override void ShowMenu()
	{
		base.ShowMenu();

        {
            m_etaTimerText.text = Localization.Get("SHOP_TIMER_TEXT");
            _collectCoinsButton.GetComponent<Collider>().enabled = false;
            _collectCoinsButton.SetActive(false);
        }

		_buyDisabledButton.SetActive(false);
		
		DynamicDecoration.UpdateSettings	updateSettings = new DynamicDecoration.UpdateSettings();
		updateSettings._randomPositionAndRotation = false;
		updateSettings._layoutUp = true;
		GameRoot.UpdateDynamicLayout(updateSettings);

        //TIMER RESTART
        checkTime = 3.0f;
        initCheckTimer = 0;


        // Root._boosts switches items 1 to 4 as a group, setting collider and active state
        // together so hidden items cannot be tapped. Items 5 and 6 are left as they are.
        if (!Root._boosts) {
                _buyItem1.GetComponent<Collider> ().enabled = false;
                _buyItem1.SetActive (false);
                _buyItem2.GetComponent<Collider> ().enabled = false;
                _buyItem2.SetActive (false);
                _buyItem3.GetComponent<Collider> ().enabled = false;
                _buyItem3.SetActive (false);
                _buyItem4.GetComponent<Collider> ().enabled = false;
                _buyItem4.SetActive (false);
        } else {
                _buyItem1.GetComponent<Collider> ().enabled = true;
                _buyItem1.SetActive (true);
                _buyItem2.GetComponent<Collider> ().enabled = true;
                _buyItem2.SetActive (true);
                _buyItem3.GetComponent<Collider> ().enabled = true;
                _buyItem3.SetActive (true);
                _buyItem4.GetComponent<Collider> ().enabled = true;
                _buyItem4.SetActive (true);
        }

	}
	
	public override void HideMenu()
	{
		base.HideMenu();
	}

	//EVENT LISTENER
	private void BuyButtonClicked( ShopBuy.SHOP_ITEM item )
	{
		_shopSignal.Dispatch( new ShopBuy( item ) );
	}
	
	/// <summary>
	/// Reacts only to ShopBuySuccess; any other message type on the shop signal passes through
	/// untouched.
	/// </summary>
	public void Listen<T>( T message ) //BUY EVENT LISTENER
	{
		if (message is ShopBuySuccess)
        {
            // The analytics event is sent before the item is matched, so it fires even for an item
            // the switch does not recognise.
            EventManager.Send(new GACustomEvent("MAINMENU_SHOPBUY_BUYCOMPLETE", "common", "item", 1, null), true);
			ShopBuySuccess	e	= message as ShopBuySuccess;
			
			PlayerData		data	= GameRoot.GetPlayerData();

			// Matches on the lowercase enum name. An item parsed from "Coins1" becomes
			// SHOP_ITEM.coins1, which gives "coins1" and Root.COINS_COMMON_1 coins. An unparsed
			// item holds -1, whose name "-1" reaches default and grants nothing.
			switch (e.Item.ToString().ToLower())
			{
				case "coins1":
					data.ModifyCoinCount( Root.COINS_COMMON_1, false);
					break;
				case "coins2":
					data.ModifyCoinCount( Root.COINS_COMMON_2, false);
					break;
                case "bolts1":
                    data.ModifyCoinCount(Root.COINS_BRANDED_1, false);
                    break;
                case "bolts2":
                    data.ModifyCoinCount(Root.COINS_BRANDED_2, false);
                    break;
				// Each bundle grants both common coins and branded coins, the currency the bolts
				// items sell, in a single purchase.
				case "bundle1":
					data.ModifyCoinCount( Root.COINS_COMMON_3, false);
                    data.ModifyCoinCount(Root.COINS_BRANDED_3, false);
					break;
				case "bundle2":
					data.ModifyCoinCount(Root.COINS_COMMON_4, false);
                    data.ModifyCoinCount(Root.COINS_BRANDED_4, false);
					break;
                // The coin doubler adds 25 to a counter and leaves the coin count as it is.
                case "coindoubler":
		    		data.CoinDoublerCount+=25;
		        	break;   
        	    default:
		    		break;
            }

	    	// Sent after every ShopBuySuccess, recognised or not, so the end of a purchase is
	    	// signalled whether or not anything was granted.
	    	_shopSignal.Dispatch( new ShopBuyEnded() );
		}
	}
	
	
	
	/*******************************
	 *			MILENOR
	 *******************************/
	
	private void RecoverPurchases()
	{
	    // Every purchase the payment library still holds is sent for consumption. No currency is
	    // granted here; it comes through the wallet fetch that OnRestorePurchaseComplete starts
	    // when consumption succeeds. An empty list does nothing.
	    List<MilenorPayment.Purchase> purchases = MilenorPayment.GetSavedPurchases();
	
	
	    foreach ( MilenorPayment.Purchase purchase in purchases )
	    {
	        Debug.Log( "Purchase: " + purchase.productID + ", state: " + purchase.status);
	        MilenorPayment.ConsumeRequest( purchase );
	    }
	
	}
	
	/// <summary>
	/// Does nothing unless MilenorInitialization's login has succeeded. Otherwise it reads the
	/// user's credentials and starts billing, and the billing success callback drives the rest of
	/// the shop setup.
	/// </summary>
	private void InitializeShop()
	{
		if(MilenorInitialization.LoginSuccess)
		{
			_errorCode = MilenorIdentity.GetCredentials( ref _userCredentials );
	        Debug.Log( "user id: " + _userCredentials.userName );
	        // A user name longer than 12 characters is logged in two parts, the first 12
	        // characters and the rest; a 20-character name gives 12 and 8. Shorter names are
	        // logged only in full, by the line above.
	        if ( _userCredentials.userName.Length > 12 ) Debug.Log( "user linked GPG: " + _userCredentials.userName.Substring( 0, 12 ) );
	        if ( _userCredentials.userName.Length > 12 ) Debug.Log( "user linked FB: " + _userCredentials.userName.Substring( 12 ) );

			// INITIALIZE BILLING
	        MilenorPayment.BillingRequest();
		}
	}
	
	/// <summary>
	/// Only logs the user id in debug builds; the shop reads login state from
	/// MilenorInitialization.LoginSuccess, which is not set here.
	/// </summary>
	private void OnMilenorLogin()
    {
        if(Debug.isDebugBuild)
	        Debug.LogWarning("SHOP ID : " + MilenorIdentity.GetCredentialsUserId());
    }

    private void OnMilenorLoginError(MilenorIdentity.ErrorCode errorCode, string message)
    {
	    if(Debug.isDebugBuild)
	        Debug.Log( "msg: = " + message );
    }

	private void OnMilenorLogout()
    {
        
    }
	
	/// <summary>
	/// Requests the wallet, consumes any saved purchases, and then asks the game HUD to fetch if a
	/// HUD exists; a missing HUD is skipped.
	/// </summary>
	private void onInitializeSuccess( string status )
	{
		if(Debug.isDebugBuild)
	        Debug.LogWarning( "INITIALISED SHOP");
	
	    MilenorPayment.FetchWalletRequest();
	
	    RecoverPurchases();
		
		ScreenGameHUD screenGameHud = UIController.GetGameHUD();
		if (screenGameHud != null)
        	screenGameHud.FetchRequest();
	}
	    
	private void onInitializeProgress( MilenorPayment.Purchase info )
    {
        Debug.Log( "onInitializeProgress: " + info );
    }

    private void onInitializeError( MilenorPayment.ErrorStatus status, string error )
    {
        Debug.Log( "onInitializeError: " + status + ", error: " + error );
    }
    
    private void OnRestorePurchaseComplete( string result )
    {
        if(Debug.isDebugBuild)
	        Debug.LogWarning( "OnRestorePurchaseComplete: " + result );
	
	    // Only the exact, case-sensitive string SUCCESS triggers a wallet fetch; any other result
	    // is only logged.
	    if ( result == "SUCCESS" )
	    {
	        MilenorPayment.FetchWalletRequest();
	    }
    }
    
    private void OnRestorePurchaseProgress( MilenorPayment.Purchase info )
    {
        Debug.Log( "OnRestorePurchaseProgress: " + info );
    }
    
    /// <summary>
    /// Grants currency for wallet money not yet counted. The status string is parsed as a
    /// dictionary and its money total compared with Root._consumedCommonCoin. For money 5 and
    /// consumed 3, the difference 2 grants twice the COINS_COMMON_4 and COINS_BRANDED_4 amounts and
    /// consumed becomes 5, so a repeat fetch gives 0 and grants nothing.
    /// </summary>
    private void onFetchWalletSuccess( string status )
    {
	    F11pp.Dictionary wallet = new F11pp.Dictionary( status );
	    long totalAddedCommonCoin = wallet.ObjectFromKey<long>("money");
		
		// The long difference is narrowed to int before the test. A zero or negative difference
		// grants nothing and leaves the consumed total unchanged.
		int diff = (int)( totalAddedCommonCoin - Root._consumedCommonCoin);
		if(Debug.isDebugBuild)
			Debug.LogWarning("Fetch diff = "+diff);
		if(diff > 0)
		{
			PlayerData		data	= GameRoot.GetPlayerData();
			data.ModifyCoinCount( Root.COINS_COMMON_4 * diff, false );
			data.ModifyCoinCount( Root.COINS_BRANDED_4 * diff, false );
			// The total is recorded only after the grant, so later fetches do not pay out the same
			// money twice.
			Root._consumedCommonCoin = totalAddedCommonCoin;
		}
    }
    
    /// <summary>
    /// A failed fetch grants nothing and leaves Root._consumedCommonCoin as it was, so the next
    /// successful fetch still pays the full difference.
    /// </summary>
    private void onFetchWalletError( MilenorPayment.ErrorStatus status, string error )
    {
    }

    private void OnPurchaseProgress( MilenorPayment.Purchase info )
    {
        Debug.Log( "onPurchaseProgress: " + info );
    }
	
}
