/*
 * On Start, records this scene's world number globally, saves the scene name for back navigation,
 * and resets the leaderboard ID and the halfway flag.
 */
using UnityEngine;

[System.Serializable]
public class SetWorldNumber : MonoBehaviour
{
	public int CurrentWorld;
	
	public void Start ()
	{
		Globals.WorldMap = CurrentWorld;
		NewGameButton.World = Globals.WorldMap;
		PlayerPrefs.SetString ("BackButton", Application.loadedLevelName);
		PlayerPrefs.SetInt ("LeaderBoardID", 0);
		PlayerControl.Halfway = false;
	}
	
	
}
