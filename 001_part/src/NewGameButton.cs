/*
 * Draws a GUI button while animation-driven GUI is on and guiID does not exceed this button's ID.
 * Pressing it wipes all PlayerPrefs and writes new-game defaults. It then loads either the map's
 * selected level or levelToLoad with the world number appended.
 */
using UnityEngine;

public class NewGameButton : MonoBehaviour 
{
		public int percentageX;
		public int percentageY;
		public int paddingX;
		public int paddingY;
		public Vector2 size = new Vector2(100,100);
		public string buttonName;
		public string levelToLoad;
		public string wipeAnimationName;
		public bool loadSelected;
		public int ID;
		
		public GameObject curtain;
		
		public GUIStyle customBarBG;
		
		public static int World;
		
		public void Start()
		{			
			Time.timeScale = 1;
			
			// Position is a percentage of screen size. Size is thousandths of screen width on both
			// axes, so on an 800 px wide screen the default 100×100 becomes 80×80 px. Padding is
			// used unscaled.
			percentageX = Screen.width * percentageX/100;
			percentageY = Screen.height * percentageY/100;
			size.x = (size.x/1000) * Screen.width;
			size.y = (size.y/1000) * Screen.width;
		}
		
		public void OnGUI()
		{
			if (AnimationEvents.guiOn)
			{
				if (AnimationEvents.guiID > ID)
				return;
				
				// Subtracting the height makes percentageY the button's bottom edge.
				if( GUI.Button (new Rect(percentageX + paddingX, percentageY - size.y + paddingY,
				size.x, size.y), buttonName, customBarBG))
				{						
					SetPlayerPrefValues();
					// World was just set to 1 by SetPlayerPrefValues, so a levelToLoad of Level
					// becomes Level1.
					levelToLoad = string.Empty + levelToLoad + World;
			
					if (loadSelected)
					Application.LoadLevel(MapButton.currentLevel);
					
					else
					Application.LoadLevel(levelToLoad);
				}
			}
		}
		
		public void ContinuePrefValues()
		{
			// Reads the saved world into the static World used when building the level name.
			World = PlayerPrefs.GetInt("WorldMap");
			
			print(World);
		}
		
		public void SetPlayerPrefValues()
		{	
			// DeleteAll clears every saved key, including any progress, before the defaults below
			// are written.
			PlayerPrefs.DeleteAll();
			
			PlayerPrefs.SetInt("FirstPlay", 1);
			
			PlayerPrefs.SetFloat("Life", 1);
			PlayerPrefs.SetFloat("Speed", 1);
			PlayerPrefs.SetFloat("Hover", 1);
			PlayerPrefs.SetInt("Gun", 1);
			
			PlayerPrefs.SetInt("PlayerCoins", 0);
			PlayerPrefs.SetInt("Player Bullets", 25);
			
			PlayerPrefs.SetInt("twitter", 1);
			PlayerPrefs.SetInt("facebook", 1);
			PlayerPrefs.SetInt("youtube", 1);
			
			PlayerPrefs.SetInt("MapButton", 1);
			PlayerPrefs.SetInt("WorldMap", 1);
			
			World = 1;
			
			// Flags for 0-1 and for levels 1 to 10 of worlds 1 to 3 are set to 1, which
			// MapButton.Start treats as unlocked.
			PlayerPrefs.SetInt("Level0-1", 1);
			
			PlayerPrefs.SetInt("Level1-1", 1);
			PlayerPrefs.SetInt("Level1-2", 1);
			PlayerPrefs.SetInt("Level1-3", 1);
			PlayerPrefs.SetInt("Level1-4", 1);
			PlayerPrefs.SetInt("Level1-5", 1);
			PlayerPrefs.SetInt("Level1-6", 1);
			PlayerPrefs.SetInt("Level1-7", 1);
			PlayerPrefs.SetInt("Level1-8", 1);
			PlayerPrefs.SetInt("Level1-9", 1);
			PlayerPrefs.SetInt("Level1-10", 1);
			
			PlayerPrefs.SetInt("Level2-1", 1);
			PlayerPrefs.SetInt("Level2-2", 1);
			PlayerPrefs.SetInt("Level2-3", 1);
			PlayerPrefs.SetInt("Level2-4", 1);
			PlayerPrefs.SetInt("Level2-5", 1);
			PlayerPrefs.SetInt("Level2-6", 1);
			PlayerPrefs.SetInt("Level2-7", 1);
			PlayerPrefs.SetInt("Level2-8", 1);
			PlayerPrefs.SetInt("Level2-9", 1);
			PlayerPrefs.SetInt("Level2-10", 1);
			
			PlayerPrefs.SetInt("Level3-1", 1);
			PlayerPrefs.SetInt("Level3-2", 1);
			PlayerPrefs.SetInt("Level3-3", 1);
			PlayerPrefs.SetInt("Level3-4", 1);
			PlayerPrefs.SetInt("Level3-5", 1);
			PlayerPrefs.SetInt("Level3-6", 1);
			PlayerPrefs.SetInt("Level3-7", 1);
			PlayerPrefs.SetInt("Level3-8", 1);
			PlayerPrefs.SetInt("Level3-9", 1);
			PlayerPrefs.SetInt("Level3-10", 1);
		}
}
