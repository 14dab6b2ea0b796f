/*
 * Init loads the first full-screen ad. AdMob_FullAd_Show does nothing until an ad is loaded; once
 * one is, it keeps the callback, logs the stage and screen to Firebase and shows the ad. When the
 * ad closes, a new one is requested at once and the callback runs. At most one banner exists, and
 * none while AdsFreeChk is set.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// The full-screen ad and the banner. A shown ad calls the caller back when it is closed, and the
/// next ad is requested at once.
/// </summary>
public class AdMob_Manager : MonoBehaviour
{
    public static AdMob_Manager Instance;

    public string m_FullAdUnitId = "fullad";
    public string m_BannerUnitId = "banner";

    InterstitialAd m_FullAd;
    BannerView m_Banner;
    Action m_Complete;

    void Awake()
    {
        Instance = this;
    }

    public void Init()
    {
        RequestFullAd();
    }

    void RequestFullAd()
    {
        m_FullAd = new InterstitialAd(m_FullAdUnitId);
        // Each new ad gets its own close handler, since the old ad is destroyed after closing.
        m_FullAd.OnAdClosed += HandleFullAdClosed;
        m_FullAd.LoadAd(new AdRequest.Builder().Build());
    }

    public bool IsLoaded()
    {
        return m_FullAd != null && m_FullAd.IsLoaded();
    }

    public void AdMob_FullAd_Show(Action complete)
    {
        if (!IsLoaded())
            return;
        m_Complete = complete;
        FirebaseManager.Instance.LogEvent_AdLocation(StageItemManager.Instance.TotalnowStage + 1, GameManager.Instance.m_CrruntUI.m_GameState.ToString());
        m_FullAd.Show();
    }

    void HandleFullAdClosed(object sender, EventArgs args)
    {
        // The callback is taken and cleared before anything else, so each stored callback runs at
        // most once.
        Action complete = m_Complete;
        m_Complete = null;
        m_FullAd.Destroy();
        RequestFullAd();
        if (complete != null)
            complete();
    }

    public void AdMob_Banner_Show()
    {
        if (m_Banner != null || GameManager.Instance.m_GameData.AdsFreeChk)
            return;
        m_Banner = new BannerView(m_BannerUnitId, AdSize.Banner, AdPosition.Bottom);
        m_Banner.LoadAd(new AdRequest.Builder().Build());
    }

    public void AdMob_Banner_Destory()
    {
        if (m_Banner == null)
            return;
        m_Banner.Destroy();
        m_Banner = null;
    }

    public bool IsBannerShown()
    {
        return m_Banner != null;
    }
}
