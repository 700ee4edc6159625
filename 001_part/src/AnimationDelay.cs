/*
 * Keeps the default clip's play position: applies delay on wake and enable, and stores the current
 * position when the object becomes invisible.
 */
using UnityEngine;
using System;

[Serializable]
public class AnimationDelay : MonoBehaviour 
{
	public float delay;
	
	public virtual void Awake( )
	{
		animation[ "" + animation.clip.name ].normalizedTime	= delay;
	}
	
	public virtual void OnEnable( )
	{
		animation[ "" + animation.clip.name ].normalizedTime	= delay;
	}
	
	public virtual void OnBecameInvisible( )
	{
		delay	= animation[ "" + animation.clip.name ].normalizedTime;
	}
}
