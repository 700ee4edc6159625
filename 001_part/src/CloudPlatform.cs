/*
 * Makes a one-way platform: the player passes through it until standing above its top surface.
 */
using UnityEngine;
using System;

[Serializable]
public class CloudPlatform : MonoBehaviour 
{
	private GameObject player;
	
	public virtual void Start () 
	{
		player	= GameObject.Find( "Player" );
		Physics.IgnoreCollision( player.collider, collider );
	}
	
	public virtual void Update () 
	{
		// Collision turns on only when the player's lowest point is more than 0.5 above the
		// platform's top.
		if (!(( player.collider.bounds.min.y + 0.5f ) <= collider.bounds.max.y))
		{		
			Physics.IgnoreCollision( player.collider, collider, false );
		}
		else
		{
			Physics.IgnoreCollision( player.collider, collider );			
		}
	}
}
