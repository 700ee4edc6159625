// Stand-in for Unity Analytics: the game's integration object (its presence turns events on) and CustomEvent, which records events.
using System.Collections.Generic;
using UnityEngine;

public class UnityAnalyticsIntegration : MonoBehaviour
{
	public static UnityAnalyticsIntegration Manager;

	internal static void ResetState() { Manager = null; }

	void Awake() { Manager = this; }
}

namespace UnityEngine.Cloud.Analytics
{
	public static class UnityAnalytics
	{
		public static List<(string name, Dictionary<string, object> data)> Events = new List<(string, Dictionary<string, object>)>();

		internal static void ResetState() { Events.Clear(); }

		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			Events.Add((customEventName, new Dictionary<string, object>(eventData)));
		}
	}
}
