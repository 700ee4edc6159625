using UnityEngine;
[System.Serializable]
public class StayOnZ : MonoBehaviour {
	public void Update (){
		Vector3 position = transform.position;
		position.z = 0;
		// Runs every frame, so any z movement from physics or other scripts is undone before
		// rendering.
		transform.position = position;} //Keep it on the Z - axis so it stays optimally visible to the camera and doesnt collide with anything in other axis
}
