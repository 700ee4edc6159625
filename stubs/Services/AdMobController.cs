// Stand-in for the AdMob interstitial plug-in's controller: ad requests are counted, and no ad is ever ready.
using UnityEngine;

public static class AdMobController
{
	public enum ErrorType { NoError, NoInternetConnection, NoAdAvailable }

	public static int AdRequests;
	static ErrorType failure;

	internal static void ResetState()
	{
		AdRequests = 0;
		failure = ErrorType.NoError;
	}

	// A request fails at once: for want of a connection when the device has none, else for want of an ad.
	public static void PrepareNewAd()
	{
		AdRequests++;
		failure = Application.internetReachability == NetworkReachability.NotReachable ? ErrorType.NoInternetConnection : ErrorType.NoAdAvailable;
	}

	public static bool DidPrepareFail() { return AdRequests > 0; }
	public static ErrorType GetFailureType() { return failure; }
	public static string GetFailureReport() { return "AD REQUEST FAILED: " + failure; }
	public static string GetDebugText() { return "Ad requests: " + AdRequests + "\nAd ready: False\nFailure: " + failure; }
	public static bool IsAdReady() { return false; }

	public static void ShowAd(GameObject target, string callback) { target.SendMessage(callback, ErrorType.NoAdAvailable); }
}
