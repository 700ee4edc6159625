/*
 * Timed pickup that gives ammunition when touched. Start ignores the player's collider for half a
 * second and then starts FadeOut. FadeOut turns collisions back on and waits lifetimeAmount before
 * BlinkOut flashes the renderer and destroys parentObject. Collecting the pickup sends
 * GetAmmoCount with AmmoGiveAmount, adds points and destroys parentObject.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class PickUp_EnergyCube : MonoBehaviour
{
	public GameObject parentObject;
	public int points;
	public ParticleEmitter CollectFXEmitter;
	public float lifetimeAmount;
	public Renderer CubeRenderer;
	public int AmmoGiveAmount;

	public PickUp_EnergyCube ()
	{
		// Defaults: visible for 4 seconds before blinking, and 10 ammo per pickup.
		lifetimeAmount= 4f;
		AmmoGiveAmount= 10;
	}

	public virtual IEnumerator Start()
	{
		Physics.IgnoreCollision(gameObject.collider, LevelManager.playerCollider, true);
		yield return new WaitForSeconds(0.5f);
		StartCoroutine(FadeOut());
	}

	public virtual void OnTriggerEnter()
	{
		CollectFXEmitter.Emit(20);
		// Unparenting the emitter takes it out of any hierarchy destroyed with parentObject, so
		// the burst survives the Destroy below.
		CollectFXEmitter.gameObject.transform.parent= null;
		LevelManager.player.SendMessage("GetAmmoCount", AmmoGiveAmount);
		PlayerControl.CurrentLevelPoints += points;
		Destroy(parentObject);
	}

	public virtual IEnumerator FadeOut()
	{
		Physics.IgnoreCollision(gameObject.collider, LevelManager.playerCollider, false);
		yield return new WaitForSeconds(lifetimeAmount);
		StartCoroutine(BlinkOut());
	}

	/// <summary>
	/// The waits total 1.5 seconds of flashing, and the renderer is left visible before
	/// parentObject is destroyed.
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
