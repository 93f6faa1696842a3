// Stand-in for Unity Ads (UnityEngine.Advertisements; an ad service, not rebuilt): nothing is fetched or shown.
// Shows are logged; a rewarded show reports Finished, unless a test sets another result.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        static bool initialized;

        /// <summary>The result that a rewarded show reports; only a test sets another.</summary>
        public static ShowResult StandInResult = ShowResult.Finished;

        static Advertisement()
        {
            Engine.Resetting += () =>
            {
                initialized = false;
                StandInResult = ShowResult.Finished;
            };
        }

        public static bool isSupported { get { return true; } }

        public static void Initialize(string gameId, bool testMode) { initialized = true; }

        public static bool IsReady() { return initialized; }

        public static bool IsReady(string placementId) { return initialized; }

        public static void Show() { Debug.Log("UnityAds: interstitial shown"); }

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("UnityAds: " + placementId + " shown");
            options.resultCallback?.Invoke(StandInResult);
        }
    }
}
