/*
 * At wake, writes the device model to the debug text if one is set and debugging is on.
 */
using UnityEngine;
using System;

[Serializable]
public class DeviceCheck : MonoBehaviour 
{
	public SpriteText debugText;	
	public SpriteText debugText1;
	public bool showDebug;

	public DeviceCheck() 
	{
		showDebug = true;
	}
	
	public virtual void Awake()
	{
		if( debugText != null && showDebug )
		{
			debugText.Text = "Device Model: " + SystemInfo.deviceModel;
		}
	}
}
