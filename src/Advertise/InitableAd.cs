/*
 * Setting up an ad provider with one, two or three ad keys, optionally in test mode.
 */
namespace Advertise
{
    public interface InitableAd
    {
        void InitAd(string adKey);
        void InitAd(string bannerKey, string interstitialKey);
        void InitAd(string bannerKey, string interstitialKey, string unityKey);
        void InitAd(string bannerKey, string interstitialKey, string unityKey, bool isTestMode);
    }
}
