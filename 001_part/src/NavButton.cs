/*
 * ExecuteButton plays the click sound, waits 0.2 s, then either plays the intro movie or picks a
 * scene to load from the flags. The scene can be the previous scene, a world-specific level
 * select, the saved back-button scene, or the map's selected level. KeyPadEntry and
 * UnityAdsCallback start it. Update returns to the title menu while Button1 is held.
 */
using UnityEngine;
using System.Collections;

public class NavButton : MonoBehaviour 
{
		public int percentageX;
		public int percentageY;
		public int paddingX;
		public int paddingY;
		public Vector2 size = new Vector2(100,100);
		public string buttonName;
		public string levelToLoad;
		public bool loadPrevScene;
		public bool loadSelected;
		public bool ResetHalfway;
		public bool NewGame;
		public bool Visible = true;
		public bool RestartMusic;
		public bool UseBackPref;
		public bool PlayIntroVideo;
		public bool WinGame;
		public GUIStyle customBarBG;
		public GUIStyle customActive;
		
		private bool ButtonActive = true;
		private bool KeyPressed;
		
		public bool UnityAdsTrigger;
		
		public void Start()
		{
			ButtonActive = true;
			
			Time.timeScale = 1;
			
			// Layout fields are overwritten in place. Position is a percentage of screen size,
			// while size and padding are thousandths of screen width on both axes, so on an 800 px
			// wide screen size 100 becomes 80 px.
			percentageX = Screen.width * percentageX/100;
			percentageY = Screen.height * percentageY/100;
			size.x = (size.x/1000) * Screen.width;
			size.y = (size.y/1000) * Screen.width;
			paddingX = paddingX * Screen.width/1000;
			paddingY = paddingY * Screen.width/1000;
		}
		
		public void Update()
		{
			if (Input.GetButton("Button1"))
			BackToMenu();
		}
		
		public void BackToMenu()
		{
			Application.LoadLevel("TitleMenu");
		}
		
		public void UnityAdsCallback()
		{
			StartCoroutine("ExecuteButton");
		}
		
		public IEnumerator ExecuteButton()
		{
			audio.Play();
			
			yield return new WaitForSeconds(0.2f);
			
			if (PlayIntroVideo)
			{
				// The movie plays when PlayVideos was never saved or is 1. The 1-second wait and
				// ButtonActive reset follow either way.
				if (!PlayerPrefs.HasKey("PlayVideos") || PlayerPrefs.GetInt("PlayVideos") == 1)
				iPhoneUtils.PlayMovie("Final_Intro.mp4", Color.black, iPhoneMovieControlMode.CancelOnTouch);	
				yield return new WaitForSeconds(1);
				ButtonActive = true;
				
				yield break;
			}
			
			else
			{
				if (ResetHalfway)
				PlayerControl.Halfway = false;
				
				if (NewGame)
				gameObject.SendMessage("NewGameSetUp");
				
				if (loadPrevScene)
				{
					// A previous scene stored in Globals wins. The sentinel means none was stored,
					// which falls back to TitleMenu.
					string prevLevel = Globals.GetString("PrevScene", "_not_set_");
					
					if (prevLevel != "_not_set_")
					levelToLoad = prevLevel;
					
					else
					levelToLoad = "TitleMenu";
				}
				
				else
				{
					// With WorldMap 2, for example, the target becomes LevelSelect_W2.
					if (levelToLoad == "LevelSelect_W")
					levelToLoad = string.Empty + levelToLoad + Globals.WorldMap;
				}
				
				Camera.main.SendMessage("GetAudioTime", SendMessageOptions.DontRequireReceiver);
				
				if (RestartMusic)
				PlayerPrefs.SetInt("MusicStartTime", 0);
				
				// The saved back-button scene overrides every later branch, including the
				// achievement and level choices.
				if (UseBackPref)
				{
					print(PlayerPrefs.GetString("BackButton"));				
					Application.LoadLevel(PlayerPrefs.GetString("BackButton"));
					
					yield break;
				}
				
				if (WinGame)
				SendAchievement("1008212");
				
				if (loadSelected)
				Application.LoadLevel(MapButton.currentLevel);
				
				else
				Application.LoadLevel(levelToLoad);
			}
		}
		
		public void MakeVisible()
		{
			Visible = true;
		}
		
		public IEnumerator KeyPadEntry()
		{
			KeyPressed = true;
			
			if (ButtonActive)
			StartCoroutine(ExecuteButton());
			
			yield return new WaitForSeconds(0.2f);
			KeyPressed = false;
		}
		
		public void SendAchievement(string Achievement)
		{
			if (Application.platform == RuntimePlatform.IPhonePlayer)
			OpenFeint.UnlockAchievement(Achievement);
			
			if (Application.platform == RuntimePlatform.Android)
			{
				// Android needs the ID as an int and only posts it if an object named
				// AndroidOpenFeint exists.
				int achievementID = int.Parse(Achievement);
				
				if (GameObject.Find("AndroidOpenFeint") != null)
				{
					GameObject openFeint = GameObject.Find("AndroidOpenFeint");
					
					openFeint.SendMessage("PostAchievement", achievementID);
				}
			}
		}
}
