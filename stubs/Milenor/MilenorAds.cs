// Stand-in for the Milenor SDK's missing managed part: the MilenorAds namespace (ad state,
// reward result, and the interface of ads that the game renders itself).
namespace MilenorAds
{
    public enum AdState
    {
        NotLoaded = 0,
        Loading = 1,
        Ready = 2,
        Showing = 3,
        Closed = 4,
        Failed = 5
    }

    public enum RewardResult
    {
        Rewarded = 0,
        NotRewarded = 1,
        Failed = 2
    }

    /// <summary>
    /// An ad the game renders: told when its placement is shown or hidden.
    /// </summary>
    public interface IRenderable
    {
        void OnRenderableShow(string placement);

        void OnRenderableHide(string placement);
    }
}
