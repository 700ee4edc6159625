// Stand-in for the game's Upsight controller and event listener: records the placements asked for; their content never loads.
using System.Collections.Generic;
using UnityEngine;

public class UpsightController : MonoBehaviour
{
	public static UpsightController Manager;

	public List<string> Placements = new List<string>();

	internal static void ResetState() { Manager = null; }

	void Awake() { Manager = this; }

	public void ShowMoreGames() { Request("more_games"); }
	public void ShowAppLaunch() { Request("app_launch"); }

	/// <summary>
	/// Each placement is answered "Failed" before this call returns, where Upsight's service would
	/// first fetch the placement's content.
	/// </summary>
	void Request(string placement)
	{
		Placements.Add(placement);
		if(UpsightEventListener.Manager) UpsightEventListener.Manager.Report("Failed", placement);
	}
}

public class UpsightEventListener : MonoBehaviour
{
	public static UpsightEventListener Manager;

	GameObject callbackObject;

	internal static void ResetState() { Manager = null; }

	void Awake() { Manager = this; }

	public void SetupCallbackObject(GameObject target) { callbackObject = target; }

	internal void Report(string evt, string placement)
	{
		if(callbackObject) callbackObject.SendMessage("UpsightEventHandler", new[] { evt, placement });
	}
}
