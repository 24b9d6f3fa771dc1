// Stand-in for UnityAdsSetup (the ad service as the scripts see it): an ad is always ready; a rewarded ad is watched to the end unless a test says otherwise.
using System;
using UnityEngine;

public static class UnityAdsSetup
{
	public static Action adCompleted;
	public static Action adFailed;
	public static bool viewerFinishes = true;

	public static bool checkForAd (bool rewarded)
	{
		return true;
	}

	public static void displayAd (bool rewarded)
	{
		if (!rewarded) {
			Debug.Log ("UnityAdsSetup displayAd plain");
			return;
		}
		Debug.Log ("UnityAdsSetup displayAd rewarded " + (viewerFinishes ? "finished" : "not finished"));
		Action callback = viewerFinishes ? adCompleted : adFailed;
		if (callback != null)
			callback ();
	}

	public static void clearDelegates ()
	{
		adCompleted = null;
		adFailed = null;
	}
}
