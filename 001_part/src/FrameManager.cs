/*
 * Highlights or dims a frame of corner and box objects by swapping the second material slot of
 * each renderer between ActiveMaterial and InactiveMaterial.
 */
using System;
using UnityEngine;

[Serializable]
public class FrameManager : MonoBehaviour
{
	public GameObject[] corners;
	public GameObject[] boxes;
	
	public Material ActiveMaterial;
	public Material InactiveMaterial;
	
	public void ActivateFrame ()
	{
		var i = 0;
		Material[] Mats = null;
		
		for (i = 0; i < corners.Length; i++)
		{
			// The materials getter returns a copy, so the array is edited and assigned back; every
			// object needs at least two materials.
			Mats = corners[i].renderer.materials;
			Mats[1] = ActiveMaterial;
			corners[i].renderer.materials = Mats;
		}
		
		for (i = 0; i < boxes.Length; i++)
		{
			Mats = boxes[i].renderer.materials;
			Mats[1] = ActiveMaterial;
			boxes[i].renderer.materials = Mats;
		}
	}
	
	public void DeactivateFrame ()
	{
		var i = 0;
		Material[] Mats = null;
		
		for (i = 0; i < corners.Length; i++)
		{
			Mats = corners[i].renderer.materials;
			Mats[1] = InactiveMaterial;
			corners[i].renderer.materials = Mats;
		}
		
		for (i = 0; i < boxes.Length; i++)
		{
			Mats = boxes[i].renderer.materials;
			Mats[1] = InactiveMaterial;
			boxes[i].renderer.materials = Mats;
		}
	}
}
