/*
 * Keeps this object's children inactive except while something is inside its trigger.
 */
using UnityEngine;
using System;

[Serializable]
public class CullingTrigger : MonoBehaviour 
{
	private UnityScript.Lang.Array transforms;

	public CullingTrigger()
	{
		transforms	= new UnityScript.Lang.Array();
	}

	public virtual void Start () 
	{
		// The list includes this object's own transform, which the name check below skips.
		transforms	= ( UnityScript.Lang.Array )( System.Array ) GetComponentsInChildren( typeof( Transform ) );
		ActivateObjects( false );
	}

	public virtual void OnTriggerEnter()
	{
		ActivateObjects( true );
	}

	public virtual void OnTriggerExit()
	{
		ActivateObjects( false );
	}

	public virtual void ActivateObjects( bool TurnOn )
	{
		foreach( Transform reference in transforms )
		{
			// Any child sharing this object's name is skipped too.
			if( reference != null && reference.name != this.name )
			{
				reference.gameObject.active	= TurnOn;
			}
		}
	}
}
