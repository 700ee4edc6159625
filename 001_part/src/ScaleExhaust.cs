/*
 * Pulses the x scale from its starting value up by as much as Speed times Amount and back. With
 * the defaults 0.25 and 0.5, x grows by up to 0.125 and returns every half second.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ScaleExhaust : MonoBehaviour
{
	public float Speed = 0.25f;

	public float Amount = 0.5f;

	private float DefaultScale;

	public virtual void Start()
	{
		DefaultScale = transform.localScale.x;
	}

	public virtual void Update()
	{
		float scale = Mathf.PingPong(Time.time, Speed) * Amount + DefaultScale;
		Vector3 localScale = transform.localScale;
		localScale.x = scale;
		transform.localScale = localScale;
	}

	public virtual void Main()
	{
	}
}
