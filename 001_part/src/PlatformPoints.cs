using System;
using UnityEngine;

[Serializable]
public class PlatformPoints : MonoBehaviour
{
	public int points;
	private bool isActive;

	public PlatformPoints ()
	{
		points= 100;
		isActive= true;
	}

	/// <summary>
	/// Score scales with how close to the platform centre on x the player lands.
	/// </summary>
	public virtual void OnCollisionEnter(Collision collision)
	{
		if (isActive && collision.gameObject.tag == "Player")
		{
			float distance = Vector3.Distance(new Vector3(collision.gameObject.transform.position.x, 0f, 0f), new Vector3(transform.position.x, 0f, 0f));
			// Factor is (100 - 100·d/extent)/10: dead centre ×10, half extent ×5, edge ×0, beyond
			// edge negative. Only the first hit scores.
			points= (int)(points * ((distance / renderer.bounds.extents.x * 100f - 100f) * -1f / 10.0f));
			if (isActive)
			{
				isActive= false;
			}
		}
	}

	public void Main ()
	{
	}
}
