/*
 * Coin that drifts toward the player while a magnet is active and expires if it is not collected.
 * Start ignores the player's collider for only 0.1 seconds, turns collisions back on, and 0.5
 * seconds later starts FadeOut. FadeOut waits lifetimeAmount before BlinkOut flashes the renderer
 * for 1.5 seconds and destroys parentObject. Touching the coin sends PlayerGetCoin with amount,
 * adds points and destroys parentObject.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class PickUp_Coin : MonoBehaviour
{
	public GameObject parentObject;
	public ParticleEmitter CollectFXEmitter;
	public int points;
	public int amount;
	public float lifetimeAmount;
	public Renderer CoinRenderer;
	public Rigidbody PickUpRigidBody;

	public virtual IEnumerator Start()
	{
		Physics.IgnoreCollision(gameObject.collider, LevelManager.playerCollider, true);
		yield return new WaitForSeconds(0.1f);
		Physics.IgnoreCollision(gameObject.collider, LevelManager.playerCollider, false);
		yield return new WaitForSeconds(0.5f);
		StartCoroutine(FadeOut());
	}

	public virtual void FixedUpdate()
	{
		// With no rigidbody to push or the magnet flag off, the method returns before reading the
		// player's position.
		if (PickUpRigidBody == null || !PlayerControl.HasMagnet)
		{
			return;
		}
		Vector3 playerPosition = LevelManager.player.transform.position;
		// Coins outside FieldRadius feel no pull at all.
		if (Vector3.Distance(playerPosition, transform.position) > PlayerControl.FieldRadius)
		{
			return;
		}
		// The offset toward the player is scaled by (1 - distance/FieldRadius), so the pull fades
		// to zero at the edge. With FieldRadius 10 and the player 4 units away, the length-4
		// offset is scaled by 0.6 to 2.4, then by 10 in AddForce, giving 24.
		Vector3 pull = (LevelManager.player.transform.position - transform.position) * Mathf.Clamp(1.0f - (LevelManager.player.transform.position - transform.position).magnitude / PlayerControl.FieldRadius, 0f, 1.0f);
		PickUpRigidBody.AddForce(pull * 10.0f);
	}

	public virtual void OnTriggerEnter()
	{
		CollectFXEmitter.Emit(10);
		CollectFXEmitter.gameObject.transform.parent= null;
		LevelManager.player.SendMessage("PlayerGetCoin", amount);
		PlayerControl.CurrentLevelPoints += points;
		Destroy(parentObject);
	}

	public virtual IEnumerator FadeOut()
	{
		yield return new WaitForSeconds(lifetimeAmount);
		StartCoroutine(BlinkOut());
	}

	public virtual IEnumerator BlinkOut()
	{
		CoinRenderer.enabled= false;
		yield return new WaitForSeconds(0.2f);
		CoinRenderer.enabled= true;
		yield return new WaitForSeconds(0.2f);
		CoinRenderer.enabled= false;
		yield return new WaitForSeconds(0.2f);
		CoinRenderer.enabled= true;
		yield return new WaitForSeconds(0.2f);
		CoinRenderer.enabled= false;
		yield return new WaitForSeconds(0.2f);
		CoinRenderer.enabled= true;
		yield return new WaitForSeconds(0.1f);
		CoinRenderer.enabled= false;
		yield return new WaitForSeconds(0.1f);
		CoinRenderer.enabled= true;
		yield return new WaitForSeconds(0.1f);
		CoinRenderer.enabled= false;
		yield return new WaitForSeconds(0.1f);
		CoinRenderer.enabled= true;
		yield return new WaitForSeconds(0.1f);
		Destroy(parentObject);
	}

	public void Main ()
	{
	}
}
