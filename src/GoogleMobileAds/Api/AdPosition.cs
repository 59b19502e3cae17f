/*
 * Screen edge where a banner is placed; the banner loader uses Top.
 */
namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Bottom = 1,
        Top = 0
    }
}
