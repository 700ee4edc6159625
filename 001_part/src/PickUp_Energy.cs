/*
 * Instant pickup with no lifetime: on trigger it emits 10 particles, sends PlayerGetEnergyBall
 * with a fixed 3, adds points and destroys its own object.
 */
using System;
using UnityEngine;

[Serializable]
public class PickUp_Energy : MonoBehaviour
{
	public int points;
	public ParticleEmitter CollectFXEmitter;

	public virtual void OnTriggerEnter()
	{
		CollectFXEmitter.Emit(10);
		CollectFXEmitter.gameObject.transform.parent= null;
		LevelManager.player.SendMessage("PlayerGetEnergyBall", 3);
		PlayerControl.CurrentLevelPoints += points;
		Destroy(gameObject);
	}

	public void Main ()
	{
	}
}
