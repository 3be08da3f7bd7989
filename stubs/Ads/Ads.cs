// Plain stand-ins for the ad services (an interstitial plug-in and a video-ad helper): no ad is fetched
// or shown; each call logs what would show. Written for this project.
using UnityEngine;

public static class AdmobVNTIS_Interstitial
{
	public static void _showInterstitialImmediately()
	{
		Debug.Log("Ad stand-in: an interstitial would show now");
	}
}

public static class UnityAdsHelper
{
	public static void ShowAd(string zoneId)
	{
		Debug.Log("Ad stand-in: a video ad would show for zone " + zoneId);
	}
}
