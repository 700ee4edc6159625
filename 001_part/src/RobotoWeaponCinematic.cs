/*
 * Each time the object is enabled, shows only the gun whose index equals the saved CurrentGun and
 * hides the others; a saved value outside the array hides them all.
 */
using System;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class RobotoWeaponCinematic : MonoBehaviour
{
	public GameObject[] guns;

	public virtual void OnEnable()
	{
		ChangeGun();
	}

	public virtual void ChangeGun()
	{
		int currentGun = PlayerPrefs.GetInt("CurrentGun");
		for (int i = 0; i < guns.Length; i++)
		{
			guns[i].renderer.enabled = currentGun == i;
		}
	}

	public virtual void Main()
	{
	}
}
