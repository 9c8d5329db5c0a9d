using UnityEngine;
using MilenorAds;

/// <summary>
/// Sample Native ad class.  Inherits from IRenderable so that you can show and hide ads.
/// </summary>
public class NativeAd : MonoBehaviour, IRenderable
{
    /// <summary>
    /// If you are using the ad network bridge with direct access to the native ad view,
    /// you would need to call this so that MilenorAds can shutdown any renderables
    /// that overlap with the native ad.
    /// </summary>
    /// <param name="placement">The placement of the ad</param>
    public virtual void OnRenderableShow(string placement)
    {
    }

    /// <summary>
    /// This is called when the ad is completed or closed.
    /// </summary>
    /// <param name="placement">The placement of the ad.</param>
    public virtual void OnRenderableHide(string placement)
    {
    }
}
