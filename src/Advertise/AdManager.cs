/*
 * Keeps a single scene component that holds the inspector-set ad ids and passes them to AdCernel
 * on Start, but only while ads are enabled. TurnOffAdv clears the shared StaticData flag, hides
 * the banner and saves, so later AdCernel show calls do nothing.
 */
using UnityEngine;
using Dordevel;
using GoogleMobileAds.Api;

namespace Advertise
{
    public class AdManager : MonoBehaviour
    {

        public string bannerId;
        public string fullScreenBannerId;
        public string unityAdId;
        public bool testMode = false;
        private static AdManager _instance;

        private void Awake()
        {
            if (_instance == null)
            {
                _instance = this;
            }
            else
            {
                // Later copies destroy themselves, so only the first keeps the static reference.
                Destroy(gameObject);
            }

        }

        private void Start()
        {
            InitAdv();

        }

        public static AdManager GetInstance()
        {
            return _instance;
        }

        private void InitAdv()
        {
            if (StaticData.availableAd)
            {
                AdCernel.GetInstance().InitAd(bannerId, fullScreenBannerId, unityAdId, testMode);
            }
        }

        public void TurnOffAdv()
        {
            StaticData.availableAd = false;
            AdCernel.GetInstance().HideAd(AdType.BANNER);
            StaticData.SaveInfo();
        }
    }
}
