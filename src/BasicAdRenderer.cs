using UnityEngine;
using MilenorAds;

/// <summary>
/// Basic "renderer" for render-less ads.  This will download and show the
/// image of a notification without GUI.
/// </summary>
public class BasicAdRenderer : NativeAd
{

    private string placement;
    private bool showAd = false;
    private Texture2D texture;

    /// <summary>
    /// Unity creates MonoBehaviour instances through AddComponent; creating them with new is not
    /// supported.
    /// </summary>
    public BasicAdRenderer()
    {
    }
    
    /// <summary>
    /// This can run several times per frame, once for each GUI event.
    /// </summary>
    void OnGUI()
    {
    }
    
    void OnDestroy()
    {
    }
    
    public override void OnRenderableShow(string placement)
    {
    }
    
    public override void OnRenderableHide(string placement)
    {
    }
}
