/*
 * Stand-in for Google Mobile Ads: a banner that loads, shows and hides, and an interstitial that
 * loads, shows, closes at once (raising OnAdClosed) and can be destroyed. Each prints what the
 * player would see.
 */
using System;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition
    {
        Bottom
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class BannerView
    {
        private bool mLoaded;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
        }

        public void LoadAd(AdRequest request) => mLoaded = true;

        public void Show()
        {
            if (mLoaded)
                Console.WriteLine("ad: banner shown");
        }

        public void Hide() => Console.WriteLine("ad: banner hidden");
    }

    public class InterstitialAd
    {
        private bool mLoaded;

        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request) => mLoaded = true;

        public void Show()
        {
            if (!mLoaded)
                return;
            mLoaded = false;
            Console.WriteLine("ad: interstitial");
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy() => mLoaded = false;
    }
}
