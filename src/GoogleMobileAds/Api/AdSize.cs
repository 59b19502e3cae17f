/*
 * Holds an ad's width and height; ToString joins them with an x, so Banner prints as 320x50, the
 * text the ad client logs.
 */
namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        /// <summary>
        /// The standard banner, 320 by 50.
        /// </summary>
        public static readonly AdSize Banner = new AdSize(320, 50);

        private int width;
        private int height;

        public AdSize(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public override string ToString()
        {
            return width + "x" + height;
        }
    }
}
