using UnityEngine;
[System.Serializable]
public class SpaceInvaders : MonoBehaviour {
	#pragma warning disable 0109
	/// <summary>
	/// Static, so the value is shared by every instance and survives level loads until Awake resets
	/// it.
	/// </summary>
	static new public float Speed = 1; //New allow the external verison of speed to be different to this one, but show up in this script
	static public int Score; 
	public SpriteText Display;
	public string LevelToLoad;

	private GameObject RunTimeScripts;

	public void Awake (){
		Speed = 1; //Set the global speed to normal
		// Score counts enemies left rather than points, so it starts at the enemy total and the
		// level ends at zero.
		Score = 30; //30 Enemies in the game to beat
		if(GameObject.Find("RunTimeScripts")!= null){RunTimeScripts = GameObject.Find("RunTimeScripts");} //If using the Toolkit-Pack thne find the time script
		//Otherwise ignore the time calculation
	}

	public void Update (){
		Display.Text = "" + Score; //Load the score into a temp variable and display it on the Spritetext
		// Runs every frame while Score is at or below zero, until the load takes effect.
		if(Score <= 0){    //If the score is 0, then LOAD NEW SCENE!!
			if(RunTimeScripts != null)
				RunTimeScripts.SendMessage("CalculateTime"); //Calculate Time including the loss of time at a minus amount of seconds (If added to the scenes main time)
			Application.LoadLevel(LevelToLoad);}}        //Load the temp private string from Unity
}
