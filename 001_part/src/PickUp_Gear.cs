/*
 * On trigger, sends PlayerGetGear with this pickup's world position, adds points, then destroys
 * its own object.
 */
using System;
using UnityEngine;

[Serializable]
public class PickUp_Gear : MonoBehaviour
{
	public int points;

	public virtual void OnTriggerEnter()
	{
		LevelManager.player.SendMessage("PlayerGetGear", transform.position);
		PlayerControl.CurrentLevelPoints += points;
		Destroy(gameObject);
	}

	public void Main ()
	{
	}
}
