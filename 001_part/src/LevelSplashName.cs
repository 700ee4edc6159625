/*
 * Writes a display name for the queued scene into a SpriteText at start. LevelSelect_W0 to W3 map
 * to fixed titles, TitleMenu becomes MAIN MENU, and any other name becomes LEVEL plus its text
 * from index 5.
 */
using UnityEngine;

[System.Serializable]
public class LevelSplashName : MonoBehaviour {
	public SpriteText GUItext;

	public virtual void Start() {
		string sceneName = Globals.GetString("QueuedScene", "NO LEVEL!");
		// Any other name containing LevelSelect_W is shown unchanged.
		if(sceneName.Contains("LevelSelect_W")) {
			switch(sceneName) {
			case "LevelSelect_W0":
				sceneName = "SKATE PARK";
				break;
			case "LevelSelect_W1":
				sceneName = "MARS CITY";
				break;
			case "LevelSelect_W2":
				sceneName = "SPACE PORT";
				break;
			case "LevelSelect_W3":
				sceneName = "SHIP WRECKAGE";
				break;
			}
		} else if(sceneName == "TitleMenu") {
			sceneName = "MAIN MENU";
		} else {
			print(sceneName.Substring(5));
			// For example, Level12 gives LEVEL 12.
			sceneName = "LEVEL " + sceneName.Substring(5);
		}
		GUItext.Text = sceneName;
	}
}
