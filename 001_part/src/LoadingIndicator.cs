/*
 * Spins its object in fixed steps: once Main runs, StepRotate adds stepSize degrees to the local Z
 * angle every animationRate seconds.
 */
using UnityEngine;

[System.Serializable]
public class LoadingIndicator : MonoBehaviour {
	public int stepSize = -30;
	public float animationRate = .1f;
	
	public virtual void StepRotate () {
		// With the default of -30, twelve steps make one full turn.
		var rotatedZ = this.transform.localEulerAngles.z + stepSize;
		var angles = this.transform.localEulerAngles;
		angles.z = rotatedZ;
		this.transform.localEulerAngles = angles;
	}
	
	public virtual void Main () {
		InvokeRepeating("StepRotate", animationRate, animationRate);
	}
}
