/*
 * Gender values, with Unknown as zero, which is the enum's default value.
 */
namespace GoogleMobileAds.Api
{
    public enum Gender
    {
        Female = 2,
        Male = 1,
        Unknown = 0
    }
}
