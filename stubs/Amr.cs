// Stand-in for the AdMost AMR ad SDK for Unity (namespace AMR): AMRSdkConfig and the static AMRSDK
// calls the game makes. Starting records the config; loading makes a video or interstitial ready
// at once; showing a rewarded video reports show, complete and dismiss (or fail), on the next frame, to
// the callbacks the game registered. AmrHost lets a test read what happened and steer outcomes.
using System;
using System.Collections.Generic;

namespace AMR
{
    public class AMRSdkConfig
    {
        public string ApplicationIdAndroid;
        public string ApplicationIdIOS;
        public string BannerIdAndroid;
        public string BannerIdIOS;
        public string InterstitialIdAndroid;
        public string InterstitialIdIOS;
        public string RewardedVideoIdAndroid;
        public string RewardedVideoIdIOS;
        public string SubjectToGDPR;
        public string UserConsent;

        internal AMRSdkConfig Copy()
        {
            return (AMRSdkConfig)MemberwiseClone();
        }
    }

    public static class AMRSDK
    {
        internal static Action<string, double> onRewardedVideoReady;
        internal static Action onRewardedVideoShow;
        internal static Action onRewardedVideoDismiss;
        internal static Action onRewardedVideoComplete;
        internal static Action<string> onRewardedVideoFail;
        internal static Action<string, double> onInterstitialReady;
        internal static Action onInterstitialShow;
        internal static Action<string> onInterstitialFail;
        internal static Action onInterstitialDismiss;

        public static void startWithConfig(AMRSdkConfig config)
        {
            AmrHost.StartCount++;
            AmrHost.LastConfig = config == null ? null : config.Copy();
        }

        public static void startTestSuite(string[] zoneIds)
        {
            AmrHost.TestSuiteZoneIds = zoneIds == null ? null : (string[])zoneIds.Clone();
        }

        public static bool initialized()
        {
            return AmrHost.StartCount > 0;
        }

        public static void loadInterstitial()
        {
            AmrHost.InterstitialLoadCount++;
            AmrHost.interstitialReady = true;
        }

        public static void loadRewardedVideo()
        {
            AmrHost.RewardedLoadCount++;
            if (AmrHost.videoAvailable)
            {
                AmrHost.rewardedReady = true;
            }
        }

        public static bool isRewardedVideoReady()
        {
            return AmrHost.rewardedReady;
        }

        /// <summary>The video plays after the call returns: its callbacks come on the next frame.</summary>
        public static void showRewardedVideo()
        {
            UnityEngine.Engine.Defer(ShowRewardedVideoNow);
        }

        private static void ShowRewardedVideoNow()
        {
            if (!AmrHost.rewardedReady)
            {
                AmrHost.RewardedFailCount++;
                if (onRewardedVideoFail != null)
                {
                    onRewardedVideoFail("No rewarded video is ready");
                }
                return;
            }

            // The shown (or failed) video is used up; the game has to load another one.
            AmrHost.rewardedReady = false;

            if (AmrHost.failNextRewarded)
            {
                AmrHost.failNextRewarded = false;
                AmrHost.RewardedFailCount++;
                if (onRewardedVideoFail != null)
                {
                    onRewardedVideoFail("Rewarded video failed to show");
                }
                return;
            }

            AmrHost.RewardedShowCount++;
            if (onRewardedVideoShow != null)
            {
                onRewardedVideoShow();
            }
            if (onRewardedVideoComplete != null)
            {
                onRewardedVideoComplete();
            }
            if (onRewardedVideoDismiss != null)
            {
                onRewardedVideoDismiss();
            }
        }

        public static void setOnRewardedVideoReady(Action<string, double> callback)
        {
            onRewardedVideoReady = callback;
        }

        public static void setOnRewardedVideoShow(Action callback)
        {
            onRewardedVideoShow = callback;
        }

        public static void setOnRewardedVideoDismiss(Action callback)
        {
            onRewardedVideoDismiss = callback;
        }

        public static void setOnRewardedVideoComplete(Action callback)
        {
            onRewardedVideoComplete = callback;
        }

        public static void setOnRewardedVideoFail(Action<string> callback)
        {
            onRewardedVideoFail = callback;
        }

        public static void setOnInterstitialReady(Action<string, double> callback)
        {
            onInterstitialReady = callback;
        }

        public static void setOnInterstitialShow(Action callback)
        {
            onInterstitialShow = callback;
        }

        public static void setOnInterstitialFail(Action<string> callback)
        {
            onInterstitialFail = callback;
        }

        public static void setOnInterstitialDismiss(Action callback)
        {
            onInterstitialDismiss = callback;
        }

        public static void onPause()
        {
            AmrHost.LifecycleCalls.Add("onPause");
        }

        public static void onStop()
        {
            AmrHost.LifecycleCalls.Add("onStop");
        }

        public static void onStart()
        {
            AmrHost.LifecycleCalls.Add("onStart");
        }

        public static void onResume()
        {
            AmrHost.LifecycleCalls.Add("onResume");
        }

        public static void onDestroy()
        {
            AmrHost.LifecycleCalls.Add("onDestroy");
        }
    }

    /// <summary>
    /// Test/host-side controls and records for the AMR stand-in.
    /// </summary>
    public static class AmrHost
    {
        public const string NetworkName = "AmrHost";

        internal static bool rewardedReady;
        internal static bool interstitialReady;
        internal static bool videoAvailable = true;
        internal static bool failNextRewarded;

        /// <summary>Number of startWithConfig calls.</summary>
        public static int StartCount;
        /// <summary>Copy of the config given to the last startWithConfig call (null before any).</summary>
        public static AMRSdkConfig LastConfig;
        /// <summary>Zone ids given to startTestSuite (null if never called).</summary>
        public static string[] TestSuiteZoneIds;
        public static int RewardedLoadCount;
        public static int InterstitialLoadCount;
        /// <summary>Rewarded videos actually shown (show/complete/dismiss reported).</summary>
        public static int RewardedShowCount;
        /// <summary>Rewarded show attempts that reported the fail callback.</summary>
        public static int RewardedFailCount;
        public static int InterstitialShowCount;
        /// <summary>onPause/onStop/onStart/onResume/onDestroy calls, in order, by name.</summary>
        public static readonly List<string> LifecycleCalls = new List<string>();

        /// <summary>SubjectToGDPR of the last config started with (null before any start).</summary>
        public static string LastSubjectToGDPR
        {
            get { return LastConfig == null ? null : LastConfig.SubjectToGDPR; }
        }

        /// <summary>UserConsent of the last config started with (null before any start).</summary>
        public static string LastUserConsent
        {
            get { return LastConfig == null ? null : LastConfig.UserConsent; }
        }

        public static bool InterstitialReady
        {
            get { return interstitialReady; }
        }

        public static void Reset()
        {
            rewardedReady = false;
            interstitialReady = false;
            videoAvailable = true;
            failNextRewarded = false;
            StartCount = 0;
            LastConfig = null;
            TestSuiteZoneIds = null;
            RewardedLoadCount = 0;
            InterstitialLoadCount = 0;
            RewardedShowCount = 0;
            RewardedFailCount = 0;
            InterstitialShowCount = 0;
            LifecycleCalls.Clear();
            AMRSDK.onRewardedVideoReady = null;
            AMRSDK.onRewardedVideoShow = null;
            AMRSDK.onRewardedVideoDismiss = null;
            AMRSDK.onRewardedVideoComplete = null;
            AMRSDK.onRewardedVideoFail = null;
            AMRSDK.onInterstitialReady = null;
            AMRSDK.onInterstitialShow = null;
            AMRSDK.onInterstitialFail = null;
            AMRSDK.onInterstitialDismiss = null;
        }

        /// <summary>The next rewarded show reports only the fail callback.</summary>
        public static void FailNextRewarded()
        {
            failNextRewarded = true;
        }

        /// <summary>
        /// false: no rewarded video is ready and loads stay unfilled until set true again.
        /// true: a video is ready now and the registered rewarded-ready callback is reported
        /// (network NetworkName, ecpm 0).
        /// </summary>
        public static void SetVideoReady(bool ready)
        {
            videoAvailable = ready;
            rewardedReady = ready;
            if (ready && AMRSDK.onRewardedVideoReady != null)
            {
                AMRSDK.onRewardedVideoReady(NetworkName, 0.0);
            }
        }

        /// <summary>
        /// The game never shows interstitials itself; this shows the loaded one: show then dismiss
        /// are reported synchronously. With none loaded, only the fail callback is reported.
        /// Returns whether it was shown.
        /// </summary>
        public static bool ShowInterstitial()
        {
            if (!interstitialReady)
            {
                if (AMRSDK.onInterstitialFail != null)
                {
                    AMRSDK.onInterstitialFail("No interstitial is ready");
                }
                return false;
            }
            interstitialReady = false;
            InterstitialShowCount++;
            if (AMRSDK.onInterstitialShow != null)
            {
                AMRSDK.onInterstitialShow();
            }
            if (AMRSDK.onInterstitialDismiss != null)
            {
                AMRSDK.onInterstitialDismiss();
            }
            return true;
        }
    }
}
