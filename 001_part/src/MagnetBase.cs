/*
 * Stores the object's world position at Start and exposes ActivateBase, which sets a private
 * active flag.
 */
using UnityEngine;

public class MagnetBase : MonoBehaviour 
{
		public float speed = 5;
		public Transform stopPoint;
		public Vector3 startingPosition;
		bool magnetActive;
	
		public void Start()
		{
			startingPosition = transform.position;
		}
		
		public void ActivateBase()
		{
			magnetActive = true;
		}
}
