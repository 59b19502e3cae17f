namespace GoogleMobileAds.Api
{
    using GoogleMobileAds.Common;

    public class InterstitialAd
    {
        private IGoogleMobileAdsInterstitialClient client;

        /// <summary>
        /// Creates the interstitial on the platform's ad client; it is loaded, shown and destroyed through it.
        /// </summary>
        public InterstitialAd(string adUnitId)
        {
            client = new AdsClient();
            client.CreateInterstitialAd(adUnitId);
        }

        public void LoadAd(AdRequest request)
        {
            client.LoadAd(request);
        }

        public bool IsLoaded()
        {
            return client.IsLoaded();
        }

        public void Show()
        {
            client.ShowInterstitial();
        }

        public void Destroy()
        {
            client.DestroyInterstitial();
        }
    }
}
