/*
 * A TutorialView shop that keeps textures keyed by string, a list of payment products, flags for
 * shop UI readiness and initialization, and a page status string. Its handlers cover asset loading
 * (success, error and progress) and payment initialization (success and error), alongside the
 * Unity Update and Awake methods.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopTutorial : TutorialView
{
    /// <summary>
    /// Static, so every ShopTutorial instance shares one value.
    /// </summary>
    private static string BUNDLE_ID;
    private Dictionary<string, Texture2D> assets;
    private List<MilenorPayment.Product> products;
    private bool shopUIReady;
    private bool initialized;
    private string pageStatus;
    private GUIStyle style;

    public override void DrawGUI()
    {
    }

    private void LoadShopContents()
    {
    }
    
    // success handlers
    private void OnAssetLoadSuccess(Dictionary<string, string> files)
    {
    }
    
    /// <summary>
    /// Receives the array of file names together with a single int error code.
    /// </summary>
    private void OnAssetLoadError(string[] files, int errorCode)
    {
    }
    
    /// <summary>
    /// Progress amounts arrive as doubles, so their ratio needs no cast to avoid integer division.
    /// </summary>
    private void OnAssetLoadProgress(Dictionary<string, string> downloaded, string[] loading, double totalToDownload, double nowDownloaded)
    {
    }
    
    private void OnPaymentInitializedSuccess(string message)
    {
    }

    void Update()
    {
    }
    
    private void OnPaymentInitializedError(MilenorPayment.ErrorStatus status, string error)
    {
    }
    
    void Awake()
    {
    }
    
    public override void Show()
    {
    }
    
    public override void OnHide()
    {
    }
}
