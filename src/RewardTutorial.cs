/*
 * A TutorialView for rewarded ads that counts rewards and confirmed rewards separately and tracks
 * whether a reward is ready and whether a confirmation is pending. Its handlers take an ad
 * placement along with either a state, or a reward result and voucher id.
 */
using UnityEngine;

public class RewardTutorial : TutorialView
{
    private bool m_rewardReady;
    private int m_rewards;
    private int m_confirmedRewards;
    private bool m_rewardConfirmationPending;

    private void Awake()
    {
    }

    public override void Show()
    {
    }

    private void OnDestroy()
    {
    }

    private void OnAdStateChanged(string placement, MilenorAds.AdState state)
    {
    }

    private void OnAdRewardChanged(string placement, MilenorAds.RewardResult result, string voucherId)
    {
    }

    /// <summary>
    /// The only public method here besides the overrides, so other objects can call it directly.
    /// </summary>
    public void RefreshRewardVideo()
    {
    }

    private void Start()
    {
    }

    public override void OnHide()
    {
    }

    public override void DrawGUI()
    {
    }
}
