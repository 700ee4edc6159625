/*
 * Timed magnet pickup that logs when it spawns and when it is touched. Start ignores the player's
 * collider for half a second and then starts FadeOut. FadeOut restores collisions and waits
 * lifetimeAmount before BlinkOut flashes the renderer and destroys parentObject. On trigger it
 * emits 20 particles, detaches the emitter, and sends GetMagnet to the player with no argument
 * before destroying parentObject.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class PickUp_Magnet : MonoBehaviour
{
	public GameObject parentObject;
	public int points;
	public ParticleEmitter CollectFXEmitter;
	public float lifetimeAmount;
	public Renderer CubeRenderer;

	public PickUp_Magnet ()
	{
		// Default lifetime: 4 seconds before blinking starts.
		lifetimeAmount= 4f;
	}

	public virtual IEnumerator Start()
	{
		Physics.IgnoreCollision(gameObject.collider, LevelManager.playerCollider, true);
		print("Spawn Magnet");
		yield return new WaitForSeconds(0.5f);
		StartCoroutine(FadeOut());
	}

	public virtual void OnTriggerEnter()
	{
		print("Magnet Trigger");
		CollectFXEmitter.Emit(20);
		// Detaching keeps the particle burst out of the hierarchy destroyed with parentObject.
		CollectFXEmitter.gameObject.transform.parent= null;
		LevelManager.player.SendMessage("GetMagnet");
		Destroy(parentObject);
	}

	public virtual IEnumerator FadeOut()
	{
		Physics.IgnoreCollision(gameObject.collider, LevelManager.playerCollider, false);
		yield return new WaitForSeconds(lifetimeAmount);
		StartCoroutine(BlinkOut());
	}

	/// <summary>
	/// The waits total 1.5 seconds of flashing before destruction.
	/// </summary>
	public virtual IEnumerator BlinkOut()
	{
		CubeRenderer.enabled= false;
		yield return new WaitForSeconds(0.2f);
		CubeRenderer.enabled= true;
		yield return new WaitForSeconds(0.2f);
		CubeRenderer.enabled= false;
		yield return new WaitForSeconds(0.2f);
		CubeRenderer.enabled= true;
		yield return new WaitForSeconds(0.2f);
		CubeRenderer.enabled= false;
		yield return new WaitForSeconds(0.2f);
		CubeRenderer.enabled= true;
		yield return new WaitForSeconds(0.1f);
		CubeRenderer.enabled= false;
		yield return new WaitForSeconds(0.1f);
		CubeRenderer.enabled= true;
		yield return new WaitForSeconds(0.1f);
		CubeRenderer.enabled= false;
		yield return new WaitForSeconds(0.1f);
		CubeRenderer.enabled= true;
		yield return new WaitForSeconds(0.1f);
		Destroy(parentObject);
	}

	public void Main ()
	{
	}
}
