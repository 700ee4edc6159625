/*
 * Plays the default animation on each enable, optionally from StartTime in the named clip.
 */
using UnityEngine;
using System;

[Serializable]
public class AnimationForcePlay : MonoBehaviour 
{
	public bool		DontStartFromTop;
	public float	StartTime;
	public string	AnimationClipName;
	
	public	virtual void OnEnable()
	{
		if( DontStartFromTop )
		{
			animation[AnimationClipName].time	= StartTime;
			animation.Play( );
		}
		else
		{
			animation.Play( );
		}
	}
}
