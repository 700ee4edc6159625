/*
 * Forwards activation to the MagnetBase component on the assigned anchor transform.
 */
using UnityEngine;

public class MagnetCollider : MonoBehaviour 
{
		public Transform MagnetAnchor;
		
		public void ActivateMagnet()
		{
			var magnetBase = MagnetAnchor.GetComponent(typeof(MagnetBase)) as MagnetBase;
			magnetBase.ActivateBase();
		}
}
