/*
 * Stops pickups landing on the platform and sets mass 2 with no drag once the player touches it.
 */
using UnityEngine; using System; using Boo.Lang;

[System.Serializable]
public class FallingPlatform : MonoBehaviour {
	
	void OnCollisionEnter(Collision collision){
		if(collision.gameObject.CompareTag("PickUp")){
			collision.gameObject.rigidbody.velocity = Vector3.zero;
			collision.gameObject.rigidbody.useGravity = false;
		}
		if(collision.gameObject.CompareTag("Player")){
			rigidbody.mass = 2;
			rigidbody.drag = 0;
		}
	}
}
