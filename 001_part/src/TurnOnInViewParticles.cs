/*
 * Lets the Emitter's particle emitter emit only while this object is visible to a camera.
 */
using UnityEngine;

public class TurnOnInViewParticles : MonoBehaviour
{
	public Transform Emitter;
	
	public void OnBecameVisible (){
		Emitter.particleEmitter.emit = true;
	}

	public void OnBecameInvisible (){
		Emitter.particleEmitter.emit = false;
	}
}
