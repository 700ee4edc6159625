/*
 * Spins the object while the script is enabled. DeactivateRotation disables the script and snaps
 * the object to NormalLocalRotation or to a fixed world rotation.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Rotate : MonoBehaviour
{
	public int Speed = 30;

	public Vector3 Direction;

	public bool OverrideDefaultRotation;

	public Vector3 NormalLocalRotation;

	public virtual void Update()
	{
		// Direction (0,1,0) with Speed 30 turns it 30 degrees per second about its local y axis.
		transform.Rotate(Direction * Time.deltaTime * Speed);
	}

	public virtual void ActivateRotation()
	{
		base.enabled = true;
	}

	public virtual void DeactivateRotation()
	{
		base.enabled = false;
		if (OverrideDefaultRotation)
		{
			transform.localEulerAngles = NormalLocalRotation;
		}
		else
		{
			// This fixed world orientation is used when OverrideDefaultRotation is off.
			transform.rotation = Quaternion.Euler(270f, 180f, 0f);
		}
	}

	public virtual void Main()
	{
	}
}
