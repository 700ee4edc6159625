// Stand-in for the AdMob interstitial plug-in's controller: ad requests are counted; online an ad is ready at once,
// shows nothing and reports that it was watched to the end; offline the request fails for want of a connection.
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

	// A request succeeds at once when the device is online, else fails for want of a connection.
	public static void PrepareNewAd()
	{
		AdRequests++;
		failure = Application.internetReachability == NetworkReachability.NotReachable ? ErrorType.NoInternetConnection : ErrorType.NoError;
	}

	public static bool DidPrepareFail() { return failure != ErrorType.NoError; }
	public static ErrorType GetFailureType() { return failure; }
	public static string GetFailureReport() { return "AD REQUEST FAILED: " + failure; }
	public static string GetDebugText() { return "Ad requests: " + AdRequests + "\nAd ready: " + IsAdReady() + "\nFailure: " + failure; }
	public static bool IsAdReady() { return AdRequests > 0 && failure == ErrorType.NoError; }

	public static void ShowAd(GameObject target, string callback) { target.SendMessage(callback, ErrorType.NoError); }
}
