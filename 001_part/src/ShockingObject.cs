/*
 * Alternates a hazard between an active and an idle phase on a fixed-step counter. While active,
 * it shows the zapper renderers, plays audio, and damages a Player-tagged object that stays in
 * contact. Zapper1 and Zapper2 are required. Zapper3 and Zapper4 are handled only when Zapper3
 * exists.
 */
using UnityEngine;

[System.Serializable]
public class ShockingObject : MonoBehaviour
{
	public float DamageAmount = 0.5f;
	
	private int ShockTimer;
	private bool InflictDamage;
	private Transform HitSplash1;
	private Transform HitSplash2;
	private Transform HitSplash3;
	private Transform HitSplash4;
	private bool HasFour;

	public void Awake ()
	{
		HitSplash1 = transform.Find("Zapper1");
		HitSplash2 = transform.Find("Zapper2");
		if(transform.Find("Zapper3") != null)
		{
			HitSplash3 = transform.Find("Zapper3");
			// HasFour depends only on Zapper3 being found, yet it also controls whether Zapper4 is
			// toggled.
			HasFour = true;
		}
		if(transform.Find("Zapper4") != null)
			HitSplash4 = transform.Find("Zapper4");
		InflictDamage = false;
		HitSplash1.renderer.enabled = false;
		HitSplash2.renderer.enabled = false;
		if(HasFour == true)
		{
			HitSplash3.renderer.enabled = false;
			HitSplash4.renderer.enabled = false;
		}
		audio.Stop ();
		ShockTimer = 0;
					
	}

	public void FixedUpdate ()
	{
		ShockTimer ++;

		// The counter starts at 0 and toggles once it reaches 101, so each on and each off phase
		// lasts 101 fixed steps.
		if(ShockTimer > 100)
		{
			ShockTimer = 0;
			
			if(InflictDamage == true)
			{
				InflictDamage = false;
				HitSplash1.renderer.enabled = false;
				HitSplash2.renderer.enabled = false;
				if(HasFour == true)
				{
					HitSplash3.renderer.enabled = false;
					HitSplash4.renderer.enabled = false;
				}
				audio.Stop ();
			}
			else
			{
				
				
				InflictDamage = true;
				HitSplash1.renderer.enabled = true;
				HitSplash2.renderer.enabled = true;
				if(HasFour == true)
				{
					HitSplash3.renderer.enabled = true;
					HitSplash4.renderer.enabled = true;
				}
				audio.Play ();
			}
		}
	}
	
	public void OnCollisionStay(Collision collision)
	{
		ContactPoint contact = collision.contacts[0];
		if(InflictDamage == true && collision.gameObject.tag == "Player")
		{
			// Mathf.Sign returns 1 for a zero normal x, so a head-on contact counts as hitting
			// from the positive side.
			PlayerControl.HitDirection = (int)Mathf.Sign(contact.normal.x);
			// The amount is sent negated, so TakeDamage receives a negative value.
			LevelManager.player.SendMessage ("TakeDamage", -DamageAmount);
		}

	}

}
