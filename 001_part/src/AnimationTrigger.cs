/*
 * On trigger entry, plays the assigned object's animation and audio, then removes this trigger.
 */
using UnityEngine;
using System;

[Serializable]
public class AnimationTrigger : MonoBehaviour 
{
	public GameObject AnimatedObject;
	
	public virtual void OnTriggerEnter( )
	{
		if( AnimatedObject != null )
		{
			AnimatedObject.animation.Play( );	
			AnimatedObject.audio.Play( );	
		}
        Destroy(gameObject);
	}
}
