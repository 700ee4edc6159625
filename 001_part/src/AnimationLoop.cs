/*
 * Every 3 seconds after enable, crossfades to the next clip in the list, wrapping around.
 */
using UnityEngine;
using System;

[Serializable]
public class AnimationLoop : MonoBehaviour 
{
	public AnimationClip[]	clips;
	private int				idx		= 0;

	public virtual void OnEnable( )
	{
		// Each enable restarts the one 3-second repeat.
		CancelInvoke("Transition");
		InvokeRepeating("Transition", 3, 3);
	}

	public virtual void Transition( )
	{
		// With 3 clips, idx runs 1, 2, 0, 1.
		idx			= (idx + 1)%clips.Length;
		animation.CrossFade(clips[idx].name, 0.08f);
	}
}
