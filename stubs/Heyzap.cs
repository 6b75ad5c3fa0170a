// Stand-in for the Heyzap ad SDK: no network and no ads are drawn. It records what the game asks
// for (the banner, the ads fetched and shown); the host finishes or closes a shown rewarded ad.
using System.Collections.Generic;

namespace Heyzap {
    public static class HeyzapAds {
        public const int FLAG_NO_OPTIONS = 0;
        /// <summary>Host: every ad shown, in order ("video", "interstitial", "incentivized").</summary>
        public static readonly List<string> shown = new List<string>();
        /// <summary>Host: the ad on screen now, or null.</summary>
        public static string onScreen;

        public static void Start(string publisherId, int flags) { }

        internal static bool Show(ref bool available, string kind) {
            if (!available) return false;
            available = false;
            shown.Add(kind);
            onScreen = kind;
            return true;
        }

        /// <summary>Clears every ad's state.</summary>
        public static void Reset() {
            shown.Clear();
            onScreen = null;
            HZBannerAd.position = null;
            HZInterstitialAd.available = HZVideoAd.available = HZIncentivizedAd.available = false;
            HZIncentivizedAd.listener = null;
        }
    }

    public class HZBannerShowOptions {
        public string Position;
    }

    public static class HZBannerAd {
        /// <summary>Host: where the banner shows, or null.</summary>
        public static string position { get; internal set; }
        public static void ShowWithOptions(HZBannerShowOptions options) { position = options.Position; }
    }

    public static class HZInterstitialAd {
        internal static bool available;
        public static void Fetch() { available = true; }
        public static bool IsAvailable() => available;
        public static void Show() { HeyzapAds.Show(ref available, "interstitial"); }
    }

    public static class HZVideoAd {
        internal static bool available;
        public static void Fetch() { available = true; }
        public static bool IsAvailable() => available;
        public static void Show() { HeyzapAds.Show(ref available, "video"); }
    }

    public static class HZIncentivizedAd {
        public delegate void AdDisplayListener(string state, string tag);
        internal static bool available;
        internal static AdDisplayListener listener;
        public static void Fetch() { available = true; }
        public static bool IsAvailable() => available;
        public static void Show() { HeyzapAds.Show(ref available, "incentivized"); }
        public static void SetDisplayListener(AdDisplayListener newListener) { listener = newListener; }

        /// <summary>Host: the viewer finishes (or closes early) the rewarded ad on screen. False when none is on screen.</summary>
        public static bool Finish(bool complete) {
            if (HeyzapAds.onScreen != "incentivized") return false;
            HeyzapAds.onScreen = null;
            listener?.Invoke(complete ? "incentivized_result_complete" : "incentivized_result_incomplete", "default");
            return true;
        }
    }
}
