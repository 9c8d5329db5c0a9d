/*
 * Singleton that holds advertising state: placement names, flags for reward, interstitial and
 * in-game banner readiness, a next-reward time, and a nested native-ad type with a content holder.
 * The show, hide, click, purchase and ad or reward callback methods all have empty bodies. Listen
 * returns at once, so messages from the signal chain change none of this state.
 */
using UnityEngine;
using Newtonsoft.Json;
using MilenorAds;
using RENROREX.Misc;
using RENROREX;
using RENROREX.Signals;

public class Advertisement : Singleton<Advertisement>,IChainListener {

    private bool m_brandingReadyAtLevelStart;

    /// <summary>
    /// Placement names passed to the ad service. The two reward names both hold "Rewarded".
    /// </summary>
    private const string NewsName = "PauseMenuPromo";
    private string RewardName = "Rewarded";
    private string RewardOfferName = "Rewarded";

    private const string InGameNative = "InGameNative";
    private const string Interstitial = "LevelStartInterstitial";

    private bool rewardAvailable;
    private bool rewardCompleted;
    private bool rewardTimeAvailable;
    private float nextRewardTime;

    private const string GoToBrandedLevel = "GoToBrandedLevel";

    private bool _interstitialShown;
    private bool _interstitialReady;
    private bool _ingameBannerReady;

    private BubbleSignal _signal;
    private NativeAdvertisement _nativeAd;
    private bool adAvailable;

    /// <summary>
    /// Other code can read AdAvailable but cannot write it. Only this class can change it through
    /// the private setter.
    /// </summary>
    public bool AdAvailable {
        get { return adAvailable; }
        private set {
            adAvailable = value;
        }
    }
    public bool RewardAvailable {
        get {
            return rewardAvailable;
        }
        private set {
        }
    }

    /// <summary>
    /// Pairs a texture with a text asset to hold the content of one native ad.
    /// </summary>
    public class NativeAdContent
    {
        public Texture2D texture;
        public TextAsset text;
        
        public NativeAdContent(Texture2D adTexture, TextAsset adText)
        {
        }
    }

    // native ads
    public class NativeAdvertisement : IRenderable
    {
        private Texture2D _nativeAdContentTexture;
        private TextAsset _nativeAdContentText;

        public NativeAdContent Content;

        /// <summary>
        /// The show and hide callbacks receive the placement name as their only argument.
        /// </summary>
        public void OnRenderableShow(string placement)
        {
        }

        public void OnRenderableHide(string placement)
        {
        }
    }

    public void Init(Transform parent, Rect pos)
    {
    }

    public void Show()
    {
    }

    public void Hide()
    {
    }

    public void ShowIngameNative()
    {
    }

    public void HideIngameNative()
    {
    }

    public void HandleIngameNativeClick()
    {
    }

    public void ShowInterstitial() {
    }

    public void ShowReward() {
    }

    private void OnAdStateChange(string placement, MilenorAds.AdState state)
    {
    }

    private void OnRewardResult (string placement, RewardResult result, string voucherId) {
    }

    private static void Purchase(string productId, int timeout)
    {
    }

    private static void DefaultErrorListener(MilenorPayment.ErrorStatus arg1, string arg2)
    {
    }

    #region Signaling

    public void Listen<T>(T message)
    {

        return;

    }

    #endregion
}
