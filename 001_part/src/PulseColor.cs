/*
 * Fades one material's colour back and forth between two colours, one swing every duration
 * seconds; material indexes the renderer's materials.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class PulseColor : MonoBehaviour
{
	public Color colorStart = Color.white;

	public Color colorEnd = Color.grey;

	public float duration = 1f;

	public int material;

	public virtual void Update()
	{
		// PingPong runs from 0 to duration and back, so dividing gives t in 0..1.
		float t = Mathf.PingPong(Time.time, duration) / duration;
		transform.renderer.materials[material].color = Color.Lerp(colorStart, colorEnd, t);
	}

	public virtual void Main()
	{
	}
}
