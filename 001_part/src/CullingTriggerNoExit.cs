/*
 * Deactivates its children at start and switches them on at the first trigger entry; leaving the
 * trigger does not turn them off.
 */
using UnityEngine;
using System;

[Serializable]
public class CullingTriggerNoExit : MonoBehaviour 
{
	private UnityScript.Lang.Array transforms;
	
	public CullingTriggerNoExit()
	{
		transforms	= new UnityScript.Lang.Array();
	}

	public virtual void Start () 
	{
		transforms	= ( UnityScript.Lang.Array )( System.Array ) GetComponentsInChildren( typeof( Transform ) );
		ActivateObjects( false );
	}

	public virtual void OnTriggerEnter()
	{
		ActivateObjects( true );
	}

	public virtual void ActivateObjects( bool TurnOn )
	{
		foreach( Transform reference in transforms )
		{
			// Skips its own transform and any child with the same name.
			if( reference != null && reference.name != this.name )
			{
				reference.gameObject.active	= TurnOn;
			}
		}
	}
}
