/*
 * Awake disables this object unless DevicePrefs reports a Fire TV device.
 */
using System;
using UnityEngine;

[Serializable]
public class HandHeldMode : MonoBehaviour
{
	public HandHeldMode() {}
	
	public void Awake  ()
	{
	
		if (DevicePrefs.OnFireTv == false)
		gameObject.SetActive (false);
	}
}
