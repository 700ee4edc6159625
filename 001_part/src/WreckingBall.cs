/*
 * Loops the animation on AnimatedObject and damages the player on trigger contact; any player
 * projectile that enters is destroyed.
 */
using UnityEngine;

public class WreckingBall : MonoBehaviour
{
	public GameObject AnimatedObject;
	public int DamageAmount = 2;

	private int HitDirection = -1;

	public virtual void Start ()
	{
		AnimatedObject.animation.wrapMode = WrapMode.Loop;
		AnimatedObject.animation.Play();
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			//for simlicity's sake, just damage the player
			HitDirection = -1;
			// HitDirection becomes 1 when the player is left of the ball, else -1, and Sign leaves
			// ±1 unchanged; with DamageAmount 2, TakeDamage receives -2.
			if (LevelManager.playerTransform.position.x < this.transform.position.x)
				HitDirection = 1;

			PlayerControl.HitDirection = (int)Mathf.Sign( HitDirection );
			LevelManager.player.SendMessage("TakeDamage",-DamageAmount);
		}

		if (other.gameObject.tag == "PlayerProjectile")
			Destroy(other.gameObject);
	}
}
