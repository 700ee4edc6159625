using UnityEngine;
[System.Serializable]
public class Speedometer : MonoBehaviour {
	public GameObject PlayerObject; 
	public TextMesh Display;

	public void Update (){
		// The cast truncates toward zero, so 12.9 shows as 12.
		Display.text = "" + (int)PlayerObject.rigidbody.velocity.magnitude; //Show the magnitude of the velocity as an integer(remove number after decimal point to save time)
		}}
