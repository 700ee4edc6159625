/*
 * Deactivates this object at wake when DevicePrefs.OnFireTv is set.
 */
using UnityEngine;
using System;

[Serializable]
public class ConsleMode : MonoBehaviour 
{
	public virtual void Awake( ) 
	{
		if( DevicePrefs.OnFireTv ){	gameObject.SetActive( false );	}
	}
}
