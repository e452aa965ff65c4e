// Stand-in for the Appodeal ad SDK (AppodealAds.Unity.Api and AppodealAds.Unity.Common), an ad
// stand-in: a shown ad plays out at once through the listener's callbacks. A test's own call to
// FailNextShow makes the next show fail to load.
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Common
{
    public interface IRewardedVideoAdListener
    {
        void onRewardedVideoLoaded();
        void onRewardedVideoFailedToLoad();
        void onRewardedVideoShown();
        void onRewardedVideoFinished(int amount, string name);
        void onRewardedVideoClosed();
    }

    public interface IInterstitialAdListener
    {
        void onInterstitialLoaded();
        void onInterstitialFailedToLoad();
        void onInterstitialShown();
        void onInterstitialClosed();
        void onInterstitialClicked();
    }
}

namespace AppodealAds.Unity.Api
{
    public static class Appodeal
    {
        public const int INTERSTITIAL = 3;
        public const int REWARDED_VIDEO = 128;

        private static IRewardedVideoAdListener rewardedListener;
        private static IInterstitialAdListener interstitialListener;
        private static int initializedTypes;
        private static bool failNextShow;

        /// <summary>For tests only: the next show fails to load.</summary>
        public static void FailNextShow()
        {
            failNextShow = true;
        }

        public static void initialize(string appKey, int adTypes)
        {
            initializedTypes |= adTypes;
        }

        public static void setAutoCache(int adTypes, bool autoCache)
        {
        }

        public static void confirm(int adTypes)
        {
        }

        public static void setTesting(bool test)
        {
        }

        public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener)
        {
            rewardedListener = listener;
        }

        public static void setInterstitialCallbacks(IInterstitialAdListener listener)
        {
            interstitialListener = listener;
        }

        public static bool show(int adType)
        {
            if ((initializedTypes & adType) != adType)
            {
                return false;
            }
            bool fail = failNextShow;
            failNextShow = false;
            if (adType == REWARDED_VIDEO && rewardedListener != null)
            {
                if (fail)
                {
                    rewardedListener.onRewardedVideoFailedToLoad();
                    return false;
                }
                rewardedListener.onRewardedVideoShown();
                rewardedListener.onRewardedVideoFinished(1, "reward");
                rewardedListener.onRewardedVideoClosed();
                return true;
            }
            if (adType == INTERSTITIAL && interstitialListener != null)
            {
                if (fail)
                {
                    interstitialListener.onInterstitialFailedToLoad();
                    return false;
                }
                interstitialListener.onInterstitialShown();
                interstitialListener.onInterstitialClosed();
                return true;
            }
            return false;
        }
    }
}
