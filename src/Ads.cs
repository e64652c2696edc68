/*
 * Stub ad calls: banner calls do nothing, both interstitial calls run the callback at once,
 * rewarded video reports success, and both availability checks return false.
 */
using System;

public static class Ads
{
    public static void ShowBanner ()
    {
    }

    public static void HideBanner ()
    {
    }

    public static void ShowInterstitial (Action onComplete)
    {
        onComplete ();
    }

    public static void ForceInterstitial (Action onComplete)
    {
        onComplete ();
    }

    public static bool IsInterstitialAvailable ()
    {
        return false;
    }

    public static void ShowRewardedVideo (Action<bool> onComplete)
    {
        // Reports the video as watched without showing anything.
        onComplete (true);
    }

    public static bool IsRewardedVideoAvailable ()
    {
        return false;
    }
}
