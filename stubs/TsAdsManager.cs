// Stand-in for the ad services (AdMob, Unity Ads, Chartboost): no ad is shown; each call writes one
// line saying which ad was asked for.
using UnityEngine;

public static class TsAdsManager
{
	public static void InitializeAdmobInterstitial()
	{
		Debug.Log("Ad: AdMob interstitial prepared");
	}

	public static void ShowAdmobInterstitial()
	{
		Debug.Log("Ad: AdMob interstitial shown");
	}

	public static void ShowUnityAd()
	{
		Debug.Log("Ad: Unity video ad shown");
	}

	public static void ShowChartboost()
	{
		Debug.Log("Ad: Chartboost ad shown");
	}
}
