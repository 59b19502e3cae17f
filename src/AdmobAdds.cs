/*
 * Creates a top banner and an interstitial when the component starts, and shows or hides them
 * through static methods or through two inspector flags checked each frame. Both ads sit in static
 * fields shared by all instances, so the static methods work only after some Start has run.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdmobAdds : MonoBehaviour {
	
	public bool MainMenu_Banner = false;
	public bool GameOver_Interstitial = false;
	public string BannerID;
	public string InterstitialID;
	
	private static BannerView bannerView;
	private static InterstitialAd interstitial;

	private void _LoadBanner()
	{
		// Destroying the old banner first leaves a single native banner when another instance
		// starts.
		if (bannerView != null) {
			bannerView.Destroy();
		}
		bannerView = new BannerView(BannerID, AdSize.Banner, AdPosition.Top);
		
		AdRequest request = new AdRequest.Builder().Build();
			bannerView.LoadAd(request);
	}
	
	private void _LoadInterstitial() {
		if (interstitial != null) {
			interstitial.Destroy();
		}
		interstitial = new InterstitialAd(InterstitialID);
		
		AdRequest request = new AdRequest.Builder().Build();
		interstitial.LoadAd(request);
	}
	
	void Start () {
		_LoadBanner();
		_LoadInterstitial();
	}
	
	void Update () {
		if (MainMenu_Banner) {
			Load_Banner();
		}
		
		if (GameOver_Interstitial) {
			// This check runs every frame while the flag is set; showing the ad clears the flag.
			if (interstitial.IsLoaded()) {
				GameOver_Interstitial = false;
				Load_Interstitial();
			}
		}
	}
	
	public static void Load_Interstitial() {
		interstitial.Show();
		
		// Requesting a new ad right after showing lets IsLoaded turn true again for the next show.
		AdRequest request = new AdRequest.Builder().Build();
		interstitial.LoadAd(request);
	}
	
	public static void Load_Banner()
	{
		bannerView.Show();
	}
	
	public static void Hide_Banner() {
		bannerView.Hide();
	}
	
	public static void Hide_Interstitial() {
		interstitial.Destroy();
	}
}
