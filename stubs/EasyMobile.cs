// Stand-in for the ad plug-in (not the plug-in): no network and no ad network; ads are ready once
// the runtime is initialised, and showing or hiding one prints a line.
using System;

namespace EasyMobile
{
    public enum BannerAdPosition
    {
        Top,
        Bottom
    }

    public static class RuntimeManager
    {
        private static bool initialized;

        public static bool IsInitialized() => initialized;

        public static void Init()
        {
            initialized = true;
            Console.WriteLine("[ads] runtime initialised");
        }
    }

    public static class Advertising
    {
        public static void ShowBannerAd(BannerAdPosition position) => Console.WriteLine($"[ads] banner shown at {position}");
        public static void HideBannerAd() => Console.WriteLine("[ads] banner hidden");
        public static bool IsInterstitialAdReady() => RuntimeManager.IsInitialized();
        public static void ShowInterstitialAd() => Console.WriteLine("[ads] interstitial shown");
        public static bool IsRewardedAdReady() => RuntimeManager.IsInitialized();
        public static void ShowRewardedAd() => Console.WriteLine("[ads] rewarded ad shown");
    }
}
