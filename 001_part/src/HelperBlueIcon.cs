/*
 * Draws the helperBlue.tif gizmo icon at this object's position in the Scene view.
 */
using System;
using UnityEngine;

[Serializable]
public class HelperBlueIcon : MonoBehaviour
{
	public HelperBlueIcon() {}
	
	public void OnDrawGizmos ()
	{
		Gizmos.DrawIcon (transform.position, "helperBlue.tif");
	}
}
