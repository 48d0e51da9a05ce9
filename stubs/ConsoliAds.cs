// A plain stand-in for the ConsoliAds ad SDK, not the SDK: no ads and no network; it logs what
// would be shown. The remove-ads purchase is never made here: only a test's own call sets adsRemoved.
using UnityEngine;

public class ConsoliAds
{
	public static readonly ConsoliAds Instance = new ConsoliAds ();

	public void ShowAd (int place)
	{
		Debug.Log ("ConsoliAds: interstitial at place " + place);
	}

	public string MoreFunURL ()
	{
		return "https://store.example/more-apps";
	}

	public string RateUsURL ()
	{
		return "https://store.example/rate-us";
	}
}

public static class ConsoliGSSUtills
{
	public static bool adsRemoved;

	public static void showBanner ()
	{
		Debug.Log ("ConsoliAds: banner");
	}

	public static bool areAdsRemoved ()
	{
		return adsRemoved;
	}

	public static void showExitDialog ()
	{
		Debug.Log ("ConsoliAds: exit dialog");
	}
}
