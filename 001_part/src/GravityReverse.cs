/*
 * Flips world gravity when something enters this trigger, plays a sound and broadcasts
 * SwitchScrollDirection under the parent. kz picks the direction, and the static CanSwitchGravity
 * flag blocks further flips until an exit re-enables it.
 */
using System;
using UnityEngine;

[Serializable]
public class GravityReverse : MonoBehaviour
{
	public bool kz;
	private int gravityDirection; // -1/1 for value of gravity
	private bool ExitActive;

	public GravityReverse()
	{
		kz                      = true;
		ExitActive              = true;
	}
	
	public void OnTriggerEnter ()
	{
		if (PlayerControl.CanSwitchGravity)
		{	
			PlayerControl.CanSwitchGravity = false;
			// After a flip, leaving this trigger keeps switching locked; only a refused entry lets
			// its exit unlock it.
			ExitActive = false;
	
			if (kz)
			{
	   			gravityDirection = 1;
	   			PlayerControl.GravityRotationAngle = Quaternion.Euler(180, 0, 0);
	   		}else
	   		{
	   			gravityDirection = -1;
	   			PlayerControl.GravityRotationAngle = Quaternion.Euler(0, 0, 0);
	   		}
		
			Vector3 gravity = Physics.gravity;
			gravity.y	= (PlayerControl.gravity * gravityDirection);
			Physics.gravity = gravity;
			// Stores the opposite sign of gravity y, so a y of -9.81 gives 1.
			PlayerControl.GravityDirection = (int)(-Mathf.Sign(Physics.gravity.y));
	
			audio.Play();
			
			// Broadcast to all scrollers to switch scroll direction
			transform.parent.gameObject.BroadcastMessage("SwitchScrollDirection");
		
		}else
		{
			ExitActive = true;
		}
	}
	
	public void OnTriggerExit () 
	{
		if (ExitActive)
		{ 
			PlayerControl.CanSwitchGravity = true;
		}
	}
}
