/*
 * Pushes any rigidbody touching it along that body's local x axis.
 */
using UnityEngine;
using System;

[Serializable]
public class Conveyer : MonoBehaviour 
{
	public int Direction;
	
	public Conveyer()
	{
		Direction=1;
	}
	
	public virtual void OnCollisionStay( Collision collision )
	{
		// Force of 10 each contact step, its sign taken from Direction.
		collision.gameObject.rigidbody.AddRelativeForce( 10 * Direction, 0, 0 );
	}
}
