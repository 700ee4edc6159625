using UnityEngine;
using System;

[Serializable]
public class AnimationLoop : MonoBehaviour 
{
	public AnimationClip[]	clips;
	private int				idx		= 0;

	public virtual void OnEnable( )
	{
		// Each enable adds another 3-second repeat, and nothing here cancels it.
		InvokeRepeating("Transition", 3, 3);
	}

	public virtual void Transition( )
	{
		// Steps through the clips cyclically; with an empty array the modulo by zero throws.
		idx			= (idx + 1)%clips.Length;
		animation.CrossFade(clips[idx].name, 0.08f);
	}
}
