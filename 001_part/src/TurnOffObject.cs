/*
 * Shows this object only when the saved FogOn value is at least 1.
 */
using UnityEngine;

public class TurnOffObject : MonoBehaviour
{
	public void Awake ()
	{
		// A default is set only on first run: first- and second-generation iPads and Android get
		// 1, and other iPhone-platform devices get 0. Other platforms get no key, which reads back
		// as 0 and hides the object.
		if(!PlayerPrefs.HasKey("FogOn"))
		{
			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				if(iPhoneSettings.generation == iPhoneGeneration.iPad1Gen ||
				   iPhoneSettings.generation == iPhoneGeneration.iPad2Gen)
				{
					PlayerPrefs.SetFloat("FogOn",1);
				}
				
				else
					PlayerPrefs.SetFloat("FogOn",0);
			}
			
			if(Application.platform == RuntimePlatform.Android)
				PlayerPrefs.SetFloat("FogOn",1);
		}
		
		if(PlayerPrefs.GetFloat("FogOn") < 1)
			gameObject.active = false;
		
		else
			gameObject.active = true;
	}
}
