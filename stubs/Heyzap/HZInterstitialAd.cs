// Stands in for the HeyZap ad service's interstitial: no network, one console line per show.
using UnityEngine;

public class HZInterstitialAd
{
	public static void show(string tag)
	{
		Debug.Log("HeyZap interstitial shown" + (tag == "" ? "" : " (" + tag + ")"));
	}
}
