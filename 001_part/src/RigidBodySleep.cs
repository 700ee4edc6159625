/*
 * Puts this object's rigidbody to sleep on Awake, so it rests until something wakes it.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class RigidBodySleep : MonoBehaviour
{
	public virtual void Awake()
	{
		rigidbody.Sleep();
	}

	public virtual void Main()
	{
	}
}
