/*
 * While noise is on, the object moves each frame toward a fresh random point within ±NoiseAmount
 * on every axis. When noise is off it eases back to the world origin. NoiseTimed enables noise for
 * a given number of seconds.
 */
using UnityEngine;
using System.Collections;

public class NoiseMovement : MonoBehaviour 
{
		public float Smooth = 5;
		public float NoiseAmount = 10;
		
		Vector3 NewPosition;
		bool NoiseActive;
		
		public void Update()
		{
			if (NoiseActive)
			{
				NewPosition = new Vector3(Random.Range(-NoiseAmount, NoiseAmount), Random.Range(-NoiseAmount, NoiseAmount), Random.Range(-NoiseAmount, NoiseAmount));
				transform.position = Vector3.Lerp(transform.position, NewPosition, Time.deltaTime * Smooth);
			}
			
			else
			{
				transform.position = Vector3.Lerp(transform.position, Vector3.zero, Time.deltaTime * Smooth);
			}
		}
		
		public void NoiseOn()
		{
			NoiseActive = true;
		}
		
		public void NoiseOff()
		{
			NoiseActive = false;
		}
		
		public IEnumerator NoiseTimed(float duration)
		{
			NoiseActive = true;
			yield return new WaitForSeconds(duration);
			NoiseActive = false;
		}
			
}
