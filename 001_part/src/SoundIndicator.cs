using UnityEngine;
[System.Serializable]
public class SoundIndicator : MonoBehaviour {

	public float VolumeAssignment = 0.2f;
	public string PrefName ;
	public Texture2D OffTexture;
	public Texture2D OnTexture;
	public bool PrefFloat = true; //Define if prefs is saved as an int or float


	public void Awake (){ //At the start off the level it call SetIndicatorImage to see whether or not to display the sound-On or Off texture
		 SetIndicatorImage();}

	public void SetIndicatorImage (){ //Called in the Awake function but could be called anywhere as long as the PrefName is correct
		if(PrefFloat){
			if(PlayerPrefs.GetFloat(PrefName)<VolumeAssignment) //If the prefs is set when the button was Off
				renderer.material.mainTexture = OffTexture;    //show the off-texture
			else{
				renderer.material.mainTexture = OnTexture;}}  //Otherwise show the on texture
		else
			if(PlayerPrefs.GetInt(PrefName)<VolumeAssignment)  //if using an Int in the prefs instead of a float
				renderer.material.mainTexture = OffTexture;
			else{
				renderer.material.mainTexture = OnTexture;}
	}
}
