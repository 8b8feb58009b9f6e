// Stand-ins for the ad services (AdMob, AdNetwork, Heyzap, Unity Ads): nothing is shown; each call
// is logged as a line.
using UnityEngine;

public static class AdMob
{
    public static void showInterstitial() { Host.Print("ad: AdMob interstitial"); }
}

public static class AdNetwork
{
    public static void loadAdNetwork() { Host.Print("ad: AdNetwork loaded"); }
}

public static class HZInterstitialAd
{
    public static void show(string tag) { Host.Print("ad: Heyzap interstitial " + tag); }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static bool initialized;

        public static void Initialize(string appId, bool testMode)
        {
            initialized = true;
            Host.Print("ad: Unity Ads initialized " + appId);
        }

        /// <summary>Ready once initialised.</summary>
        public static bool isReady() { return initialized; }
        public static void Show() { Host.Print("ad: Unity Ads video"); }
    }
}
