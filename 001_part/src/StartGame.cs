using UnityEngine;
[System.Serializable]
public class StartGame : MonoBehaviour {
/// <summary>
/// Static totals persist across scene loads for the whole session.
/// </summary>
static public  int PlayerTotalPoints;
	static public int PlayerTotalTries = 1; //Keep track of the # of tries, Only needed if using the Toolkit-Pack


	public Vector2 pos = new Vector2(20,40); //Position of the start game button
	public Vector2 size = new Vector2(60,20);//Size of the game button

	public GUIStyle customBarBG; //Select which GUIStyle to use, so it is compatible with the other buttons

	private bool gamePaused;

	public void OnGUI (){ //Displays the LevelSelect-screens button
		// Immediate-mode GUI: the button is redrawn and tested every OnGUI call, in screen pixels
		// from the top left.
		if(GUI.Button(new Rect(pos.x,pos.y,size.x,size.y),"Start Game")){
			Application.LoadLevel("LevelSelect");}} //Load the LevelSelect screen at the click of the mouse
}
