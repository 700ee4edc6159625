using UnityEngine;
[System.Serializable]
public class SoundIndicatorManager : MonoBehaviour {

	public void UpdateIndicators (){ //Public function to update all indicators
		// BroadcastMessage reaches only this GameObject and its descendants, so indicators must
		// sit under this object.
		BroadcastMessage("SetIndicatorImage");}  //This fuction simply has to be called whenever you change the texture of a button
}
