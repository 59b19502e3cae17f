namespace GoogleMobileAds.Api
{
    using GoogleMobileAds.Common;

    public class BannerView
    {
        private IGoogleMobileAdsBannerClient client;

        /// <summary>
        /// Creates the banner on the platform's ad client; it is loaded, shown, hidden and destroyed through it.
        /// </summary>
        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            client = new AdsClient();
            client.CreateBannerView(adUnitId, adSize, position);
        }

        public void LoadAd(AdRequest request)
        {
            client.LoadAd(request);
        }

        public void Show()
        {
            client.ShowBannerView();
        }

        public void Hide()
        {
            client.HideBannerView();
        }

        public void Destroy()
        {
            client.DestroyBannerView();
        }
    }
}
