/*
 * Draws the helper.tif gizmo icon at this object's position in the Scene view.
 */
using System;
using UnityEngine;

[Serializable]
public class HelperIcon : MonoBehaviour
{
	public HelperIcon() {}
	
	public void OnDrawGizmos ()
	{
		Gizmos.DrawIcon (transform.position, "helper.tif");
	}
}
