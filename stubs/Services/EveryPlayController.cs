// Stand-in for the game's Everyplay replay-recording controller: records what it is asked; never ready, never recording.
using System.Collections.Generic;
using UnityEngine;

public class EveryPlayController : MonoBehaviour
{
	public static EveryPlayController Manager;

	public List<string> Requests = new List<string>();
	public Dictionary<string, object> Metadata;

	internal static void ResetState() { Manager = null; }

	void Awake() { Manager = this; }

	public bool IsReady() { return false; }
	public bool IsRecording() { return false; }
	public void Record() { Requests.Add("Record"); }
	public void Stop() { Requests.Add("Stop"); }
	public void Show() { Requests.Add("Show"); }
	public void SetMetadata(Dictionary<string, object> metadata) { Metadata = metadata; }
}
