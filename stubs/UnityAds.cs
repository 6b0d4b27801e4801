/*
 * Stand-in for Unity Ads: supported, ready once initialized; a shown video plays to its end and
 * reports Finished through the options' resultCallback, unless a test has the player skip it.
 */
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        private static bool sInitialized;

        /// <summary>What a shown video reports: Finished, unless a test sets another outcome.</summary>
        public static ShowResult result = ShowResult.Finished;

        public static bool isSupported => true;

        public static void Initialize(string gameId, bool testMode) => sInitialized = true;

        public static bool IsReady(string placementId) => sInitialized;

        public static void Show() => Show(null, null);

        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("ad: video" + (placementId == null ? "" : " " + placementId));
            options?.resultCallback?.Invoke(result);
        }
    }
}
