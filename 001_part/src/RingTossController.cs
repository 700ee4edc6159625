/*
 * Shows the static Points score on Display every frame; RingToss adds to it. Awake zeroes it
 * because a static field keeps its value across scene loads.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class RingTossController : MonoBehaviour
{
	public SpriteText Display;

	[NonSerialized]
	public static int Points;

	static RingTossController()
	{
		Points = 0;
	}

	public virtual void Awake()
	{
		Points = 0;
	}

	public virtual void Update()
	{
		Display.Text = RuntimeServices.op_Addition(string.Empty, Points);
	}

	public virtual void Main()
	{
	}
}
