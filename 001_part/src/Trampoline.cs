/*
 * Bounces a colliding Player away from gravity, so it also works with flipped gravity, then plays
 * the trampoline animation and this object's sound.
 */
using UnityEngine;

public class Trampoline : MonoBehaviour
{
	public GameObject AnimatedObject;
	public int TrampolineAmount = 50;
	
	public void OnCollisionEnter (Collision collision)
	{
		ContactPoint contact = collision.contacts[0];
		
		if(collision.gameObject.tag == "Player")
		{
			collision.gameObject.rigidbody.AddForce(0,TrampolineAmount*-Mathf.Sign(Physics.gravity.y),0);
			AnimatedObject.animation.Play();
			audio.Play();
		}
	}
}
