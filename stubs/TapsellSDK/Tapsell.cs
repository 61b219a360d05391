// Stand-in for Tapsell's ad SDK (an ad service: not rebuilt, not Tapsell's code). It answers as a
// network that has no ad to give, and shows nothing. See README.md.
using System;
using UnityEngine;

namespace TapsellSDK
{
    /// <summary>
    /// Calls onNoAdAvailable with the zone at once, before requestAd returns, and never calls any
    /// other callback, where the real SDK asks its server and calls back later.
    /// </summary>
    public class TapsellAd
    {
        public string adId, zoneId;
    }

    public class TapsellError
    {
        public string zoneId, error;
    }

    public class TapsellAdFinishedResult
    {
        public string adId, zoneId;
        public bool completed, rewarded;
    }

    public class TapsellShowOptions
    {
        public const int ROTATION_LOCKED_LANDSCAPE = 2;
        public bool backDisabled, immersiveMode, showDialog;
        public int rotationMode;
    }

    public static class BannerType
    {
        public const int BANNER_320x50 = 1;
    }

    public static class Gravity
    {
        public const int TOP = 1, CENTER = 5;
    }

    /// <summary>Never handed out here: there is no ad to fill it.</summary>
    public class TapsellNativeBannerAd
    {
        public string getTitle() => string.Empty;
        public string getDescription() => string.Empty;
        public string getCallToAction() => string.Empty;
        public Texture getIcon() => null;
        public Texture getLandscapeBannerImage() => null;
        public Texture getPortraitBannerImage() => null;
        public void onShown() { }
        public void onClicked() { }
    }

    public static class Tapsell
    {
        internal static Action<TapsellAdFinishedResult> rewardListener;

        public static void initialize(string key) { }

        public static void setRewardListener(Action<TapsellAdFinishedResult> listener) => rewardListener = listener;

        public static void requestAd(string zoneId, bool cached, Action<TapsellAd> onAdAvailable, Action<string> onNoAdAvailable,
            Action<TapsellError> onError, Action<string> onNoNetwork, Action<TapsellAd> onExpiring) => onNoAdAvailable(zoneId);

        public static void requestBannerAd(string zoneId, int bannerType, int horizontalGravity, int verticalGravity,
            Action<string> onRequestFilled, Action<string> onNoAdAvailable, Action<TapsellError> onError,
            Action<string> onNoNetwork, Action<string> onHideBanner) => onNoAdAvailable(zoneId);

        public static void requestNativeBannerAd(MonoBehaviour caller, string zoneId, Action<TapsellNativeBannerAd> onRequestFilled,
            Action<string> onNoAdAvailable, Action<TapsellError> onError, Action<string> onNoNetwork) => onNoAdAvailable(zoneId);

        /// <summary>
        /// Shows nothing, and the reward listener set above is never called, where the real SDK
        /// shows the ad and reports how it ended to that listener.
        /// </summary>
        public static void showAd(TapsellAd ad, TapsellShowOptions options) { }
    }
}
