/*
 * Stand-in for the publisher's cross-promotion ads: no ad is ever ready here.
 */
using System;

namespace Dordevel
{
    public class DordevelAds
    {
        private static DordevelAds _instance;

        public bool isAdReady => false;

        public static DordevelAds GetInstance() => _instance ??= new DordevelAds();

        public static void ShowAd() => Console.WriteLine("ad: cross-promotion");
    }
}
