/*
 * Decides whether this object's item stays in ListManager. After a frame's wait, Start removes it
 * when the device filter rejects the platform or OnFireTv. Start also removes it when it is an
 * Amazon item while OnFireTv is false, or when it is flagged unavailable. TestAvailability reads a
 * PlayerPrefs flag and then either reinserts the item, ordered by defaultIdx, or removes it. It
 * treats an item with no parent as being out of the list.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class RemoveFromListIfUnavailable : MonoBehaviour
{
	public UIScrollList ListManager;

	[Header("Dynamic Item")]
	public string playerPrefKey;

	[Header("Amazon Item")]
	public bool isAmazonItem;

	[Header("Remove From List")]
	public bool isCurrentlyUnavailable;

	[Header("Device Filter")]
	public bool useDeviceFilter;

	public PlatformType type = PlatformType.IPhonePlayer;

	public bool includeAmazonTV;

	[Header("Other")]
	public int defaultIdx = -1;

	public virtual IEnumerator Start()
	{
		// A zero-second wait still defers the checks until after the first frame.
		yield return new WaitForSeconds(0f);
		if (useDeviceFilter)
		{
			if (DevicePrefs.OnFireTv && !includeAmazonTV)
			{
				ListManager.RemoveItem((IUIListObject)GetComponent(typeof(IUIListObject)), true);
				// When OnFireTv is true and includeAmazonTV is false, the item is dropped and the
				// platform switch is skipped.
				yield break;
			}
			switch (type)
			{
			case PlatformType.IPhonePlayer:
				if (Application.platform != RuntimePlatform.IPhonePlayer)
				{
					ListManager.RemoveItem((IUIListObject)GetComponent(typeof(IUIListObject)), true);
				}
				break;
			case PlatformType.Android:
				if (Application.platform != RuntimePlatform.Android)
				{
					ListManager.RemoveItem((IUIListObject)GetComponent(typeof(IUIListObject)), true);
				}
				break;
			case PlatformType.AndroidOrIPhone:
				if (Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.Android)
				{
					ListManager.RemoveItem((IUIListObject)GetComponent(typeof(IUIListObject)), true);
				}
				break;
			case PlatformType.Mobile:
				if (Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.WP8Player)
				{
					ListManager.RemoveItem((IUIListObject)GetComponent(typeof(IUIListObject)), true);
				}
				break;
			}
		}
		else if (isAmazonItem && !DevicePrefs.OnFireTv || isCurrentlyUnavailable)
		{
			// Reached only with the device filter off; && binds tighter than ||, so
			// isCurrentlyUnavailable alone is enough to remove the item.
			if (transform.parent != null)
			{
				print("REMOVING");
				ListManager.RemoveItem((IUIListObject)GetComponent(typeof(IUIListObject)), true);
			}
		}
	}

	public virtual IEnumerator TestAvailability()
	{
		yield return new WaitForSeconds(0.1f);
		// A value of 1 means available; a missing key reads as 0 and counts as unavailable.
		if (PlayerPrefs.GetInt(playerPrefKey) == 1)
		{
			if (transform.parent == null)
			{
				gameObject.SetActive(true);
				int numItems = ListManager.Count;
				if (numItems < 1)
				{
					ListManager.InsertItem((IUIListObject)GetComponent(typeof(IUIListObject)), 0);
					yield break;
				}
				// Inserts before the first item with a larger defaultIdx: with neighbours at 1, 3
				// and 5, an item with 4 goes to position 2. Items without this component are
				// passed over, and if none is larger the item is appended.
				for (int i = 0; i < numItems; i++)
				{
					GameObject other = ListManager.GetItem(i).gameObject;
					RemoveFromListIfUnavailable removeFromListIfUnavailable = (RemoveFromListIfUnavailable)other.GetComponent(typeof(RemoveFromListIfUnavailable));
					if (removeFromListIfUnavailable != null && defaultIdx < removeFromListIfUnavailable.defaultIdx)
					{
						ListManager.InsertItem((IUIListObject)GetComponent(typeof(IUIListObject)), i);
						yield break;
					}
				}
				ListManager.InsertItem((IUIListObject)GetComponent(typeof(IUIListObject)), numItems);
			}
		}
		else if (transform.parent != null)
		{
			ListManager.RemoveItem((IUIListObject)GetComponent(typeof(IUIListObject)), false);
		}
	}

	public virtual void Main()
	{
	}
}
