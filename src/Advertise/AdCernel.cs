/*
 * Wraps Google Mobile Ads banner and interstitial ads plus Unity Ads rewarded video behind one
 * lazily created instance. Every InitAd overload funnels into Init, which builds and loads each ad
 * unit whose id is non-null. The ad objects sit in static fields, so every later Show and Hide
 * call reaches the same instances. Each show path checks StaticData.availableAd first, so clearing
 * that flag silences ads without tearing them down. Rewarded video results are mapped from Unity's
 * ShowResult to UnityAdState and then to the caller's three optional callbacks.
 */
using System;
using System.IO;
using System.Net;
using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;

namespace Advertise
{
    public class AdCernel : TemplateAd<AdType>, InitableAd
    {
        private bool isShowed = false;
        /// <summary>
        /// Static, so ShowBanner and HideAd always act on the banner built in Init; it stays null
        /// when Init got a null banner id.
        /// </summary>
        private static BannerView mBanner;
        private static InterstitialAd mInterstitial;
        private static AdCernel _instance;
        /// <summary>
        /// Private so the only instance comes from GetInstance.
        /// </summary>
        private AdCernel() { }


        /// <summary>
        /// Each id is optional and a null id skips that network entirely. The show methods assume
        /// the matching id was supplied here, because they call Show on the field without a null
        /// check.
        /// </summary>
        private void Init(string bannerId, string fullScreenId, string unityId, bool testMode)
        {
            if (bannerId != null)
            {
                mBanner = new BannerView(bannerId, AdSize.Banner, AdPosition.Bottom);
                AdRequest request = new AdRequest.Builder().Build();
                mBanner.LoadAd(request);
            }
            if (fullScreenId != null)
            {
                mInterstitial = new InterstitialAd(fullScreenId);
                var _interReq = new AdRequest.Builder().Build();
                mInterstitial.LoadAd(_interReq);
                // Reloads with the same request after every close, so the next Show has a fresh ad
                // ready rather than the one just spent.
                mInterstitial.OnAdClosed += (object sender, EventArgs args) => { mInterstitial.LoadAd(_interReq); };
            }
            if (unityId != null)
            {
                // Unity Ads is initialized only where it reports support; elsewhere the rewarded
                // placement never becomes ready and ShowVideoForReward plays nothing.
                if (Advertisement.isSupported)
                {
                    Advertisement.Initialize(unityId, testMode);
                }
                else
                {
                    Debug.Log("Platform doesn't supported");
                }
            }
        }

        /// <summary>
        /// Creates the instance on the first call and returns that same object on every later call.
        /// </summary>
        public static AdCernel GetInstance()
        {
            if (_instance == null)
            {
                _instance = new AdCernel();
            }
            return _instance;
        }
        /// <summary>
        /// The overloads differ only in which networks get ids; omitted ids are passed as null and
        /// test mode defaults to off.
        /// </summary>
        public void InitAd(string adKey)
        {
            Init(adKey, null, null, false);
        }

        public void InitAd(string bannerKey, string interstitialKey)
        {
            Init(bannerKey, interstitialKey, null, false);
        }

        public void InitAd(string bannerKey, string interstitialKey, string unityKey)
        {
            Init(bannerKey, interstitialKey, unityKey, false);
        }

        public void InitAd(string bannerKey, string interstitialKey, string unityKey, bool isTestMode)
        {
            Init(bannerKey, interstitialKey, unityKey, isTestMode);
        }

        /// <summary>
        /// Despite the name, this also shows interstitials. INTERSTITIAL shows the Dordevel ad when
        /// it reports ready, and falls back to the AdMob interstitial when it is not ready or when
        /// that call throws. Any other type shows the banner. Nothing happens when ads are turned
        /// off.
        /// </summary>
        public void ShowBanner(AdType type)
        {
            if (StaticData.availableAd)
            {
                if (type == AdType.INTERSTITIAL)
                {
                    try
                    {
                        if (Dordevel.DordevelAds.GetInstance().isAdReady)
                        {
                            Dordevel.DordevelAds.ShowAd();
                        }
                        else
                        {
                            mInterstitial.Show();
                        }
                    }
                    catch (Exception)
                    {
                        mInterstitial.Show();
                    }
                }
                else
                {
                    mBanner.Show();
                }
            }
        }

        /// <summary>
        /// Interstitials are destroyed, but banners are only hidden, so ShowBanner can bring a
        /// hidden banner back.
        /// </summary>
        public void HideAd(AdType adtype)
        {
            if (adtype == AdType.INTERSTITIAL)
            {
                if (mInterstitial != null)
                    mInterstitial.Destroy();
            }
            else
            {
                if (mBanner != null)
                    mBanner.Hide();
            }
        }

        /// <summary>
        /// With ads off, the finished callback runs at once, so a player who bought ad removal
        /// still gets the reward. With ads on but no connection, the failed callback runs.
        /// Otherwise the video's outcome picks the callback, and null callbacks are skipped. A
        /// non-rewarded type with a connection calls nothing.
        /// </summary>
        public void ShowVideo(AdType videoType, Action onFinishedCallback, Action onSkippedCallback, Action onFailedCallBack)
        {


            if (StaticData.availableAd)
            {
                // This performs a blocking web request on the calling thread before any video
                // starts.
                if (Connection.HasInternetConnection())
                {
                    if (videoType == AdType.REWARDED_VIDEO)
                    {
                        ShowVideoForReward((state) =>
                        {
                            if (state == UnityAdState.FINISHED)
                            {
                                if (onFinishedCallback != null)
                                    onFinishedCallback();
                            }
                            if (state == UnityAdState.SKIPPED)
                            {
                                if (onSkippedCallback != null)
                                    onSkippedCallback();
                            }
                            if (state == UnityAdState.FAILED)
                            {
                                if (onFailedCallBack != null)
                                    onFailedCallBack();
                            }
                        });
                    }
                }
                else
                {
                    if (onFailedCallBack != null)
                        onFailedCallBack();

                }
            }
            else
            {
                if (onFinishedCallback != null)
                    onFinishedCallback();
            }
        }

        private void ShowSkippableVideo()
        {
            Advertisement.Show();
        }

        private void ShowVideoForReward(UnityAdsCallBack<UnityAdState> onVideoPlayed)
        {
            string placementId = "rewardedVideoZone";


            ShowOptions options = new ShowOptions
            {
                resultCallback = result =>
                {
                    switch (result)
                    {
                        case ShowResult.Failed:
                            {
                                onVideoPlayed(UnityAdState.FAILED);
                                break;
                            }
                        case ShowResult.Finished:
                            {
                                onVideoPlayed(UnityAdState.FINISHED);
                                break;
                            }
                        case ShowResult.Skipped:
                            {
                                onVideoPlayed(UnityAdState.SKIPPED);
                                break;
                            }
                    }
                }
            };

            // If the placement is not ready, no video plays and the outcome is reported as failed.
            if (Advertisement.IsReady(placementId))
                Advertisement.Show(placementId, options);
            else
                onVideoPlayed(UnityAdState.FAILED);
        }
    }


    /// <summary>
    /// Counts the connection as present when an HTTP read of a public site opens; any exception,
    /// such as a DNS failure or a timeout, counts as offline.
    /// </summary>
    internal static class Connection
    {
        internal static bool HasInternetConnection()
        {
            WebClient client = null;
            Stream stream = null;

            try
            {
                client = new WebClient();
                stream = client.OpenRead("http://google.com");
                return true;
            }
            catch
            {
                return false;

            }
            finally
            {
                // Runs on both the success and the failure return, releasing whichever objects
                // were created.
                if (client != null)
                    client.Dispose();
                if (stream != null)
                    stream.Dispose();
            }
        }
    }
}
