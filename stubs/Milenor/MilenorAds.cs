// Stand-in for the Milenor SDK's missing managed part: the MilenorAds namespace (ad state,
// reward result, and the interface of ads that the game renders itself).
namespace MilenorAds
{
    public enum AdState
    {
    }

    public enum RewardResult
    {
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
