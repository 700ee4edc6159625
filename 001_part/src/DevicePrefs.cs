using UnityEngine;

public static class DevicePrefs
{
	public static bool ShowOnScreenDebugText;
	public static bool OnPCConsoleMode;
	public static bool XperiaPlayKeypad;

	// Read each time, with the same device model test WebDataController makes.
	public static bool OnFireTv
	{
		get { return SystemInfo.deviceModel == "Amazon AFTB"; }
	}
}
