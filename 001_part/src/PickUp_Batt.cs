/*
 * Timed pickup that gives the player energy when touched and expires if it is not collected. Start
 * turns off collisions with the player's collider for half a second, then starts FadeOut. FadeOut
 * turns collisions back on, waits lifetimeAmount seconds, and hands over to BlinkOut. BlinkOut
 * flashes the renderer and then destroys parentObject. Touching the pickup sends
 * PlayerGetEnergyCube with LifeGiveAmount, adds points to the level score and destroys
 * parentObject.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class PickUp_Batt : MonoBehaviour
{
	public GameObject parentObject;
	public int points;
	public ParticleEmitter CollectFXEmitter;
	public float lifetimeAmount;
	public Renderer CubeRenderer;
	public int LifeGiveAmount;

	public PickUp_Batt ()
	{
		// Defaults: visible for 4 seconds before blinking, and 3 energy units per pickup.
		lifetimeAmount= 4f;
		LifeGiveAmount= 3;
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
		// the 20-particle burst can finish.
		CollectFXEmitter.gameObject.transform.parent= null;
		LevelManager.player.SendMessage("PlayerGetEnergyCube", LifeGiveAmount);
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
	/// Five 0.2 s and five 0.1 s waits give 1.5 seconds of flashing, which ends with the renderer
	/// visible just before destruction.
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
