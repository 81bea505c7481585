// Stand-in for the ads and analytics services (not the services): each call prints what it would
// show or log. Once ads are removed no banner or interstitial shows; the flag is kept in PlayerPrefs.
using UnityEngine;

namespace Consolidermobile
{
    public enum BigBannerPosition
    {
        Right
    }
}

public interface RewardedVideoListenrer
{
    void RewardedVideoComplete();
    void onRewardedVideoAdShownEvent();
}

public static class AdsUtility
{
    const string Removed = "AdsUtility.removed";

    static void Show(string ad)
    {
        if (PlayerPrefs.GetInt(Removed) == 0)
        {
            Debug.Log("[ad: " + ad + "]");
        }
    }

    public static void showAd(bool skippable)
    {
        Show("interstitial");
    }

    public static void showBanner()
    {
        Show("banner");
    }

    public static void showBigBanner(Consolidermobile.BigBannerPosition position)
    {
        Show("big banner, " + position);
    }

    public static void hideBigBanner()
    {
    }

    public static void removeAds()
    {
        PlayerPrefs.SetInt(Removed, 1);
    }

    // The video is shown in full: the listener hears that it was shown, then that it is complete.
    public static void showRewardedVideo(RewardedVideoListenrer listener)
    {
        Debug.Log("[ad: rewarded video]");
        listener.onRewardedVideoAdShownEvent();
        listener.RewardedVideoComplete();
    }
}

public class ConsoliAds
{
    public static ConsoliAds Instance = new ConsoliAds();

    public string RateUsURL()
    {
        return "https://play.google.com/store/apps/details?id=YOUR_PACKAGE_ID";
    }
}

public static class CustomAnalytics
{
    public static void logDesignEvent(string name)
    {
        Debug.Log("[analytics: " + name + "]");
    }
}
