// Stands in for the Google Mobile Ads service's platform client (AdMob): no network, it keeps the
// state the calls imply and writes one console line whenever that state changes.
namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;
    using UnityEngine;

    internal class AdsClient : IGoogleMobileAdsBannerClient, IGoogleMobileAdsInterstitialClient
    {
        private string ad;
        private string state;

        private void SetState(string newState)
        {
            if (state == newState) return;
            state = newState;
            Debug.Log("Ad " + ad + ": " + newState);
        }

        public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            ad = "banner " + adUnitId + " (" + adSize + ", " + position + ")";
            SetState("created");
        }

        public void CreateInterstitialAd(string adUnitId)
        {
            ad = "interstitial " + adUnitId;
            SetState("created");
        }

        public void LoadAd(AdRequest request)
        {
            SetState("loaded");
        }

        // Loaded until the ad is shown or destroyed.
        public bool IsLoaded()
        {
            return state == "loaded";
        }

        public void ShowBannerView()
        {
            SetState("shown");
        }

        public void ShowInterstitial()
        {
            SetState("shown");
        }

        public void HideBannerView()
        {
            SetState("hidden");
        }

        public void DestroyBannerView()
        {
            SetState("destroyed");
        }

        public void DestroyInterstitial()
        {
            SetState("destroyed");
        }
    }
}
