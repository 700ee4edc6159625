/*
 * A short-lived explosion that flings debris and sparks on Start and hurts or pushes whatever
 * enters its trigger. The collider is removed after 0.5 s, so only early overlaps take damage, and
 * the whole object is removed after 3 s.
 */
using UnityEngine; using System; using Boo.Lang;

[System.Serializable]
public class Explosion : MonoBehaviour {
	public Transform[] DeathObject;
	public Transform SparkFX;
	public int DamageAmount = 2;
	
	void Start () {
		Destroy (collider, 0.5f);
		Destroy(gameObject, 3.0f);
		Transform clone = null;
		for(int i = 0; i < DeathObject.Length; i ++)
		{
			clone = (Transform)Instantiate(DeathObject[i], transform.position, Quaternion.identity);
			clone.rigidbody.velocity = new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(0.2f, 1f), UnityEngine.Random.Range(-1f, 1f)) * 150;
			clone.rigidbody.angularVelocity = new Vector3(UnityEngine.Random.Range(-0.5f, 0.5f), UnityEngine.Random.Range(-0.5f, 0.5f), UnityEngine.Random.Range(-0.5f, 0.5f)) * 150;
			Physics.IgnoreCollision(clone.gameObject.collider, LevelManager.player.collider);
		    Destroy(clone.gameObject, 3.0f);
		}
		MakeSparks();
	}
	
	void MakeSparks () {
		Transform newObject = null;
		for(int i = 0; i < 6; i ++)
		{
			newObject = (Transform)Instantiate(SparkFX, transform.position, Quaternion.identity);
			Physics.IgnoreCollision(newObject.gameObject.collider, collider);
			// Sparks rise against gravity: -Sign(gravity.y) is +1 under normal downward gravity,
			// giving 80–119 upward.
			newObject.rigidbody.velocity = new Vector3(UnityEngine.Random.Range(-30, 30), UnityEngine.Random.Range(80, 120) * -Mathf.Sign(Physics.gravity.y), UnityEngine.Random.Range(-20, 20));
			Destroy(newObject.gameObject, UnityEngine.Random.Range(2f, 3f));
		}
	}
	
	void OnTriggerEnter (Collider other) {
	
		other.gameObject.rigidbody.AddExplosionForce(100, transform.position, 10, 3);
		if(other.gameObject.tag == "Player"){
			
			int Direction = -1;
			
			// The player is knocked away from the blast centre: Direction is 1 when the player is
			// left of it, otherwise -1.
			if(LevelManager.playerTransform.position.x < transform.position.x) Direction = 1;
			PlayerControl.HitDirection = Direction;
			
			// Damage is sent to the player as a negative amount.
			LevelManager.player.SendMessage("TakeDamage", -DamageAmount);
		}
	}
}
