/*
 * A TutorialView for ads that overrides Show, OnHide and DrawGUI. It declares Unity lifecycle
 * methods and handlers. Each handler takes an ad placement string and either a MilenorAds.AdState
 * or a width and height.
 */
using System.Collections.Generic;
using UnityEngine;

public class AdsTutorial : TutorialView
{
    /// <summary>
    /// A string-keyed map to AdEntity records, each of which holds a placement string and a status
    /// string.
    /// </summary>
    private Dictionary<string, AdsTutorial.AdEntity> m_availableAds;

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

    private void OnAdSizeChanged(string placement, int width, int height)
    {
    }

    private void Start()
    {
    }

    public override void OnHide()
    {
    }
    
    private void UpdateAdStatus(string placement, MilenorAds.AdState state)
    {
    }
    
    public override void DrawGUI()
    {
    }

    private void HideAds()
    {
    }

    /// <summary>
    /// A private nested record, so only AdsTutorial can create or read these entries.
    /// </summary>
    private class AdEntity
    {
        public string placement;
        public string status;

        public AdEntity(string placement, string status)
        {

        }
    }
}
