// Stand-in for the game's ads manager (AdMob banners and full-screen ads, Vungle rewarded video).
// It shows no ad and grants no reward: each call only records what the game asked for.
using System.Collections.Generic;
using UnityEngine;

public enum AdsTypeAndDefaultSetting
{
    Quit,
    levelcomplete,
    Pause
}

public class AdsManager : MonoBehaviour
{
    public static AdsManager Instance;

    /// <summary>The banners shown now.</summary>
    public readonly HashSet<string> banners = new HashSet<string>();
    /// <summary>The last full-screen ad asked for.</summary>
    public string lastAd = "";
    public bool rewardedVideoAsked;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void ShowAdmobSmallBannerTopLeft()
    {
        banners.Add("SmallTopLeft");
    }

    public void ShowAdmobSmallBannerTopRight()
    {
        banners.Add("SmallTopRight");
    }

    public void HideAdmobSmallBannerAtTopLeft()
    {
        banners.Remove("SmallTopLeft");
    }

    public void HideAdmobSmallBannerAtTopRight()
    {
        banners.Remove("SmallTopRight");
    }

    public void ShowAdmobLargeBannerAtBottomLeft()
    {
        banners.Add("LargeBottomLeft");
    }

    public void ShowAdmobLargeBannerAtBottomRight()
    {
        banners.Add("LargeBottomRight");
    }

    public void HideAdmobLargeBannerAtBottomLeft()
    {
        banners.Remove("LargeBottomLeft");
    }

    public void HideAdmobLargeBannerAtBottomRight()
    {
        banners.Remove("LargeBottomRight");
    }

    public void ShowLevelPauseCompleteQuitAds(AdsTypeAndDefaultSetting type)
    {
        lastAd = type.ToString();
    }

    public void ShowLevelFailedAds()
    {
        lastAd = "LevelFailed";
    }

    public void BackPress1()
    {
        lastAd = "BackPress";
    }

    public void Vunglerewarded()
    {
        rewardedVideoAsked = true;
    }
}
