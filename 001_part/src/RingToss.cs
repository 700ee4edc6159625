/*
 * Keeps this body in play. Whenever it falls below y = -100, it is relaunched upward with a random
 * spin. Each trigger contact plays a sound, spawns HitFX, adds Points to the static
 * RingTossController score and destroys the other object.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class RingToss : MonoBehaviour
{
	public int Points = 1;

	public int Force = 300;

	public Transform HitFX;

	public virtual void Update()
	{
		if (!(transform.position.y >= -100))
		{
			Toss();
		}
	}

	public virtual void Toss()
	{
		rigidbody.velocity = Vector3.zero;
		rigidbody.velocity = new Vector3(0f, Force, 0f);
		rigidbody.angularVelocity = Vector3.zero;
		// Integer Range excludes 10, so the spin about z is a whole number from -10 to 9.
		rigidbody.angularVelocity = new Vector3(0f, 0f, UnityEngine.Random.Range(-10, 10));
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		audio.Play();
		UnityEngine.Object.Instantiate(HitFX, transform.position, Quaternion.identity);
		RingTossController.Points += Points;
		UnityEngine.Object.Destroy(other.gameObject);
	}

	public virtual void Main()
	{
	}
}
