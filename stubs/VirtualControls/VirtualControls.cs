// Stand-in for the virtual on-screen controls plug-in (VCAnalogJoystickBase, VCButtonBase).
using System.Linq;
using UnityEngine;

// Controls are components the host adds and names (vcName), setting AxisX and Pressed as a touch
// device would; GetInstance finds an active one by name, else null.
public class VCAnalogJoystickBase : MonoBehaviour
{
	public string vcName = "";
	public float AxisX;

	public static VCAnalogJoystickBase GetInstance(string vcName)
	{
		return FindObjectsOfType(typeof(VCAnalogJoystickBase)).Cast<VCAnalogJoystickBase>().FirstOrDefault(c => c.vcName == vcName);
	}
}

public class VCButtonBase : MonoBehaviour
{
	public string vcName = "";
	public bool Pressed;

	public static VCButtonBase GetInstance(string vcName)
	{
		return FindObjectsOfType(typeof(VCButtonBase)).Cast<VCButtonBase>().FirstOrDefault(c => c.vcName == vcName);
	}
}
