// Stand-in for the game's Unibill billing controller: records purchase requests and answers them unpaid.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UnibillController : MonoBehaviour
{
	const int FullGame = 5;

	public static UnibillController Me;
	public static bool FullGamePurchased;
	public static List<int> PurchaseRequests = new List<int>();
	static HashSet<int> paidItems = new HashSet<int>();

	internal static void ResetState()
	{
		Me = null;
		FullGamePurchased = false;
		PurchaseRequests.Clear();
		paidItems.Clear();
	}

	// The host's part, for a test only: the next purchase of this item is paid.
	public static void SimulatePurchaseSucceeded(int item) { paidItems.Add(item); }

	void Awake() { Me = this; }

	// Answers the callback with [status, item]: "FAILED" unless a test has paid for the item.
	public void InitiatePurchase(int item, GameObject target, string callback)
	{
		PurchaseRequests.Add(item);
		bool paid = paidItems.Remove(item);
		if(paid && item == FullGame)
		{
			FullGamePurchased = true;
			PlayerPrefs.SetInt("UnlockFullGame", 1);
		}
		target.SendMessage(callback, new ArrayList { paid ? "SUCCESS" : "FAILED", item });
	}
}
