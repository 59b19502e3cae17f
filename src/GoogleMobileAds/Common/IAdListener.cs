/*
 * Callbacks a client fires for each ad lifecycle event; only a load failure carries a message.
 */
namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    internal interface IAdListener
    {
        void FireAdClosed();
        void FireAdClosing();
        void FireAdFailedToLoad(string message);
        void FireAdLeftApplication();
        void FireAdLoaded();
        void FireAdOpened();
    }
}
