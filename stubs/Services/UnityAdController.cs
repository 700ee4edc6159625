// Stand-in for the game's Unity Ads controller: records the zones asked for; a video is ready when the device is
// online, shows nothing and reports that it was watched to the end.
using System.Collections.Generic;
using UnityEngine;

public class UnityAdController : MonoBehaviour
{
	public static UnityAdController Manager;

	public List<string> PlayRequests = new List<string>();

	internal static void ResetState() { Manager = null; }

	void Awake() { Manager = this; }

	public bool IsReady(string zone) { return Application.internetReachability != NetworkReachability.NotReachable; }

	// Answers the caller's callback as a video watched to the end.
	public void PlayAd(string zone, GameObject target, string callback)
	{
		PlayRequests.Add(zone);
		target.SendMessage(callback, true);
	}
}
