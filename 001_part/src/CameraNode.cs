/*
 * When something enters its trigger, sets the shared side-scroll camera distance and offsets.
 */
using UnityEngine;
using System;

[Serializable]
public class CameraNode : MonoBehaviour 
{
	public int distance;
	public float offsetY;
	public int offsetX;

	public CameraNode()
	{
		distance = 60;
		offsetY = 15.0f;
		offsetX = 15;
	}

	public virtual void OnTriggerEnter()
	{
		// 60 with a modifier of 1.5 gives 90; any fraction is cut off.
		SideScroll.distance	= ( int ) ( distance * SideScroll.CameraDistanceModifier );
	
		SideScroll.offsetY	= this.transform.position.y + offsetY;
		
		SideScroll.offsetX	= offsetX;
	}
}
