/*
 * Runs the end-of-level results screen for three minigame modes (Invaders, Rings, Range). Start
 * turns the mode's result into a level score, saves the new running total and then sets
 * StartTally. From then on, Update runs three stages in order, one step per frame: count up the
 * level score, count up the total, then award the medal. Awake must run first because it caches
 * the text components that every later step writes to. Saved progress and bests all live in
 * PlayerPrefs.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


[Serializable]
public class LevelEnd_ScorePark : MonoBehaviour {
	public GameObject GUIController;
	public bool Invaders;
	public bool Rings;
	public bool Range;
	public Transform guiPoints;
	public Transform guiTimeMin;
	public Transform guiTimeSec;
	public Transform guiLevelPoints;
	public Transform guiTotalPoints;
	public Transform guiTimeMinBest;
	public Transform guiTimeSecBest;
	public Transform guiLevelPointsBest;
	public GameObject CoinObject;
	public Material OutlineMaterial;
	public Material BronzeMaterial;
	public Material SilverMaterial;
	public Material GoldMaterial;
	public GameObject RobotoHeadObject;
	public GameObject RobotoEyeObject;
	/// <summary>
	/// Index into the head renderer's materials array whose main texture is replaced with a medal
	/// face.
	/// </summary>
	public int FaceMaterialID;
	public int EyeMaterialID;
	public Texture[] FaceTextures;
	public Texture[] EyeTextures;
	public AudioClip TallySound;
	public AudioClip RewardSound;
	public GameObject GoldNumber;
	public SpriteText GoldTextNumber;
	public GameObject GoldX;
	public GameObject GoldCoin;
	
	
	private SpriteText guiPointsTextMesh;
	private SpriteText guiTimeMinTextMesh;
	private SpriteText guiTimeSecTextMesh;
	private SpriteText guiLevelPointsTextMesh;
	private SpriteText guiEnergyTextMesh;
	private SpriteText guiEnemyTextMesh;
	private SpriteText guiTotalPointsTextMesh;
	private SpriteText guiTimeMinTextMeshBest;
	private SpriteText guiTimeSecTextMeshBest;
	private SpriteText guiEnergyTextMeshBest;
	private SpriteText guiEnemyTextMeshBest;
	private SpriteText guiLevelPointsTextMeshBest;
	private bool StartTally;
	/// <summary>
	/// Minimum seconds between tally steps; each step can still advance at most once per frame.
	/// </summary>
	private float TallyRate = 0.01f;
	private int levelEnergy;
	private int levelEnemies;
	private int levelScore;
	private int newPlayerScore;
	private bool ScoreTallyComplete;
	private float ScoreTallyUpdate;
	/// <summary>
	/// Running value shown while the level score counts up from zero in steps of 500.
	/// </summary>
	private int ScoreTally;
	private bool TotalTallyComplete;
	private float TotalTallyUpdate;
	/// <summary>
	/// Starts at the saved total before this level and counts up in steps of 1000 toward
	/// newPlayerScore.
	/// </summary>
	private int TotalTally;
	private bool CoinComplete;
	private bool NewBestScore;
	private int CurrentCoins;
	private GameObject LocalSubmit;
	private GameObject LocalLeader;
	
	
	public virtual void Awake () {
		// Each GetComponent result is cached once here; Start and Update write to these fields
		// every frame, so each Transform must carry a SpriteText.
		guiPointsTextMesh = ((SpriteText)(guiPoints.GetComponent(typeof(SpriteText))));
		guiTimeMinTextMesh = ((SpriteText)(guiTimeMin.GetComponent(typeof(SpriteText))));
		guiTimeSecTextMesh = ((SpriteText)(guiTimeSec.GetComponent(typeof(SpriteText))));
		guiLevelPointsTextMesh = ((SpriteText)(guiLevelPoints.GetComponent(typeof(SpriteText))));
		guiTotalPointsTextMesh = ((SpriteText)(guiTotalPoints.GetComponent(typeof(SpriteText))));
		guiTimeMinTextMeshBest = ((SpriteText)(guiTimeMinBest.GetComponent(typeof(SpriteText))));
		guiTimeSecTextMeshBest = ((SpriteText)(guiTimeSecBest.GetComponent(typeof(SpriteText))));
		guiLevelPointsTextMeshBest = ((SpriteText)(guiLevelPointsBest.GetComponent(typeof(SpriteText))));
		NewBestScore = false;
		// The gold bonus stays hidden until ShowGoldBonus turns it on after the score tally.
		GoldNumber.renderer.enabled = false;
		GoldX.renderer.enabled = false;
		GoldCoin.renderer.enabled = false;
		LocalSubmit = GameObject.Find("Local_Submit");
		LocalLeader = GameObject.Find("Local_Leaderboards");
		
		// Either object may be absent from the scene, so each is hidden only when found.
		if(LocalSubmit != null)
			LocalSubmit.active = false;
		
		if(LocalLeader != null)
			LocalLeader.active = false;
	}
	
	/// <summary>
	/// Runs as a coroutine. If more than one mode flag is set, the last matching block sets
	/// levelScore; if none is set, levelScore stays 0.
	/// </summary>
	public virtual IEnumerator Start () {
		
		if (Invaders) {
			
			guiTimeMinTextMesh.Text = PlayerPrefs.GetString("displayTimeMin");
			guiTimeSecTextMesh.Text = PlayerPrefs.GetString("displayTimeSec");
			
			
			guiTimeMinTextMeshBest.Text = PlayerPrefs.GetString("displayTimeMinBest");
			guiTimeSecTextMeshBest.Text = PlayerPrefs.GetString("displayTimeSecBest");
			
			// Example: a stored levelTime of 500.4 gives (int)(30 × 500.4) = 15012 points, with
			// the fraction dropped.
			int timeBonus = (int)(30 * PlayerPrefs.GetFloat("levelTime"));
			levelScore = timeBonus;
		}
		
		if (Rings) {
			guiTimeMinTextMesh.Text = "";
			guiTimeSecTextMesh.Text = ("" + RingTossController.Points);
			
			// Keeps the higher of the stored and current ring count, so the best shown below never
			// goes down.
			if (PlayerPrefs.HasKey("RingsHit")) {
				if (RingTossController.Points > PlayerPrefs.GetInt("RingsHit")) {
					PlayerPrefs.SetInt("RingsHit", RingTossController.Points);
				}
			} else {
				// Save as first high score
				PlayerPrefs.SetInt("RingsHit", RingTossController.Points);
			}
			
			
			guiTimeMinTextMeshBest.Text = "";
			guiTimeSecTextMeshBest.Text = ("" + PlayerPrefs.GetInt("RingsHit"));
			
			// Each ring point is worth 1000; for example, 18 points give 18000, which is below
			// every 20000 threshold in Update.
			levelScore = RingTossController.Points * 1000;
		}

				
		if (Range) {
			guiTimeMinTextMesh.Text = "";
			guiTimeSecTextMesh.Text = ("" + GunRangeController.Points);
			
			if (PlayerPrefs.HasKey("RangeHit")) {
				if (GunRangeController.Points > PlayerPrefs.GetInt("RangeHit")) {
					PlayerPrefs.SetInt("RangeHit", GunRangeController.Points);
				}
			} else {
				// Save as first high score
				PlayerPrefs.SetInt("RangeHit", GunRangeController.Points);
			}
			
			
			guiTimeMinTextMeshBest.Text = "";
			
			guiTimeSecTextMeshBest.Text = ("" + PlayerPrefs.GetInt("RangeHit"));
			
			
			// Each range point is worth 750; for example, 27 points give 20250, which earns the
			// coin bonus and a silver medal.
			levelScore = GunRangeController.Points * 750;
		}
		
		
		
		// The new total is saved right away, before any animation, so it is stored even if the
		// tally never finishes; TotalTally keeps the old total as its starting point.
		TotalTally = PlayerPrefs.GetInt("PlayerPoints");
		newPlayerScore = TotalTally + levelScore;
		PlayerPrefs.SetInt("PlayerPoints", newPlayerScore);
		
		guiTotalPointsTextMesh.Text = ("" + TotalTally);
		
		PlayerPrefs.SetInt("MusicStartTime",0);
		
		// The short pause lets the screen appear before Update starts counting.
		yield return new WaitForSeconds(0.5f);
		
		StartTally = true;	
	}
	
	public virtual void Update ()
	{
		if (StartTally) {
			if (!ScoreTallyComplete) {
				// The tally sound plays in a loop only while a count is running; it is stopped
				// when each count ends.
				if (!audio.isPlaying)
					audio.Play();
				
				// Example with levelScore 1200: the label shows 500, 1000, 1500, then the else
				// branch runs and the label is reset to exactly 1200.
				if(ScoreTally <= levelScore) {
					if(Time.time > ScoreTallyUpdate) {
						ScoreTallyUpdate = Time.time + TallyRate;
						ScoreTally = ScoreTally + 500;
						guiLevelPointsTextMesh.Text = ("" + ScoreTally);
					}
				} else {
					
					// The coin total is read once, increased by the mode's bonus and saved by
					// ShowGoldBonus; with no bonus it is not written back.
					CurrentCoins = PlayerPrefs.GetInt("PlayerCoins");
					
					if (Invaders) {
						CurrentCoins+=50;
						GoldTextNumber.Text="50";
						ShowGoldBonus();
					}
					
					if (Rings) {
						if (levelScore >= 20000) {
							CurrentCoins+=25;
							GoldTextNumber.Text="25";
							ShowGoldBonus();
						}
					}
					
					if (Range) {
						if (levelScore >= 20000) {
							CurrentCoins+=25;
							GoldTextNumber.Text="25";
							ShowGoldBonus();
						}
					}
					
					audio.Stop();
					
					guiLevelPointsTextMesh.Text = ("" + levelScore);
					
					ScoreTallyComplete = true;
					
					// The per-level best is stored under the current prefs level name followed by
					// "Points"; the first score ever recorded counts as a new best.
					var key = LevelManager.CurrentPrefsLevel + "Points";
					if (PlayerPrefs.HasKey(key)) {
						
						if (levelScore > PlayerPrefs.GetInt(key)) {
							PlayerPrefs.SetInt(key, levelScore);
							NewBestScore=true;
						}
					} else { 
						PlayerPrefs.SetInt(key, levelScore);
						NewBestScore=true;
					}
					
					guiLevelPointsTextMeshBest.Text = ("" + PlayerPrefs.GetInt(key));
					
					if (NewBestScore) {
						PlayerPrefs.SetInt("LeaderboardPosted", 1);
					}
				}
			}
			
			
			
			
			
			
			// This stage can begin in the same frame that the score stage completes.
			if (!TotalTallyComplete && ScoreTallyComplete) {
				
				if (!audio.isPlaying)
					audio.Play();
				
				if(TotalTally <= newPlayerScore) {
					if(Time.time > TotalTallyUpdate) {
						TotalTallyUpdate = Time.time + TallyRate;
						TotalTally = TotalTally + 1000;
						guiTotalPointsTextMesh.Text = ("" + TotalTally );
					}
				} else {
					audio.Stop();
					guiTotalPointsTextMesh.Text = ("" + newPlayerScore);
					TotalTallyComplete = true;
				}
			}
			
			
			
			
			
			// Runs once. The brackets are below 20000, 20000 to 24999, and 25000 or more; they set
			// the coin material, the face textures and a stored medal value of 2, 3 or 4 that is
			// only ever raised.
			if (TotalTallyComplete && !CoinComplete) {
				audio.PlayOneShot(RewardSound);
				
				if (levelScore < 20000) {
					CoinObject.renderer.material = BronzeMaterial;
					
					if (PlayerPrefs.GetInt(LevelLoadDoor.currentLevel) < 2) {
						PlayerPrefs.SetInt(LevelLoadDoor.currentLevel, 2);
					}
					
					RobotoHeadObject.renderer.materials[FaceMaterialID].mainTexture = FaceTextures[0];
					RobotoEyeObject.renderer.materials[EyeMaterialID].mainTexture = EyeTextures[0];
				}
				
				if (levelScore >= 20000 && levelScore < 25000) {
					CoinObject.renderer.material = SilverMaterial;
					
					if (PlayerPrefs.GetInt(LevelLoadDoor.currentLevel) < 3) {
						PlayerPrefs.SetInt(LevelLoadDoor.currentLevel, 3);
					}	
					RobotoHeadObject.renderer.materials[FaceMaterialID].mainTexture = FaceTextures[1];
					RobotoEyeObject.renderer.materials[EyeMaterialID].mainTexture = EyeTextures[0];	
				}
				if (levelScore >= 25000)
				{
					CoinObject.renderer.material = GoldMaterial;
					if (PlayerPrefs.GetInt(LevelLoadDoor.currentLevel) < 4) {
						PlayerPrefs.SetInt(LevelLoadDoor.currentLevel, 4);
					}
					RobotoHeadObject.renderer.materials[FaceMaterialID].mainTexture = FaceTextures[2];
					RobotoEyeObject.renderer.materials[EyeMaterialID].mainTexture = EyeTextures[1];
				}
				
				
				var metadata = new Dictionary<string,object>();
				// Drops the first five characters of the level name; for example, "Level1-4"
				// becomes "LEVEL 1-4", so the name must be at least five characters long.
				metadata["LevelName"] = "LEVEL " + LevelLoadDoor.currentLevel.Substring(5);
				metadata["Score"] = levelScore;
				// Both messages go to GUIController by method name; LevelFinishController declares
				// methods with these names.
				GUIController.SendMessage("EndEveryPlayRecording",metadata);
				GUIController.SendMessage("BringInButtons", false);
				
				CoinComplete=true;
			}
		}
		
	}
	
	/// <summary>
	/// Adds the stored values of 33 level keys (3 in world 0, then 10 in each of worlds 1 to 3),
	/// with missing keys counting 0. The achievement is sent only on an exact total of 132, which
	/// is what 33 keys each at 4 would give.
	/// </summary>
	public virtual void GetDoorAchievements()
	{
		int doneTotalDoors = 0;
		
		string levelKey;
		int done;
		
		done = 0;
		for(int i=0;i<3;i++) {
			levelKey = "Level0-"+(i+1).ToString();
			done = PlayerPrefs.GetInt(levelKey);
			doneTotalDoors = doneTotalDoors + done;
		}
		
		for(int i=0;i<10;i++) {
			levelKey = "Level1-"+(i+1).ToString();
			done = PlayerPrefs.GetInt(levelKey);
			doneTotalDoors = doneTotalDoors + done;
		}
		
		for(int i=0;i<10;i++) {
			levelKey = "Level2-"+(i+1).ToString();
			done = PlayerPrefs.GetInt(levelKey);
			doneTotalDoors = doneTotalDoors + done;
		}
		
		for(int i=0;i<10;i++) {
			levelKey = "Level3-"+(i+1).ToString();
			done = PlayerPrefs.GetInt(levelKey);
			doneTotalDoors = doneTotalDoors + done;
		}	
		
		if (doneTotalDoors == 132) {
			SendAchievement("1067702");
		}
	}
	
	/// <summary>
	/// The thresholds add up: a total of 300000 sends the first two achievements, and 5000000 sends
	/// all five.
	/// </summary>
	public virtual void GetScoreAchievements( ) {
		if (newPlayerScore >= 100000) {
			SendAchievement("1008132");
		}
		
		if (newPlayerScore >= 250000) {
			SendAchievement("1008142");
		}
		
		if (newPlayerScore >= 500000) {
			SendAchievement("1008152");
		}
		
		if (newPlayerScore >= 1000000) {
			SendAchievement("1008162");
		}
		
		if (newPlayerScore >= 5000000) {
			SendAchievement("1008172");
		}
	}
	
	/// <summary>
	/// On iOS the string ID is passed through unchanged; on Android it is parsed to an int, so a
	/// non-numeric ID would throw a FormatException.
	/// </summary>
	public virtual void SendAchievement( string Achievement ) {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			
			OpenFeint.UnlockAchievement(Achievement);
			
		}
		
		if (Application.platform == RuntimePlatform.Android) {
			
			var achievementID = int.Parse(Achievement);
			
			// The message is sent only if a scene object with that name exists.
			if (GameObject.Find("AndroidOpenFeint") != null) {
				GameObject androidOpenFeint = GameObject.Find("AndroidOpenFeint");
				androidOpenFeint.SendMessage("PostAchievement", achievementID);
			}
		}	
	}
	
	/// <summary>
	/// Saves CurrentCoins as it stands, so Update must add the bonus before calling this.
	/// </summary>
	public virtual void ShowGoldBonus( ) {
		GoldNumber.renderer.enabled = true;
		GoldX.renderer.enabled = true;
		GoldCoin.renderer.enabled = true;
		GoldNumber.animation.Play();
		GoldNumber.audio.Play();
		PlayerPrefs.SetInt("PlayerCoins", CurrentCoins );
	}
	
	/// <summary>
	/// Keeps the higher of the stored and current level points under the prefs level name followed
	/// by " BestScore".
	/// </summary>
	public virtual void SetLevelHighScores() {
		//if NOT PRESENT
		
		var levelString = MapButton.currentPrefsLevel + " BestScore";
		
		if (PlayerPrefs.HasKey(levelString) ) {
			if (PlayerPrefs.GetInt(levelString) < PlayerControl.CurrentLevelPoints) {
				PlayerPrefs.SetInt(levelString, PlayerControl.CurrentLevelPoints);
			}
		} else { 
			//first score
			PlayerPrefs.SetInt(levelString, PlayerControl.CurrentLevelPoints);
		}
	}
}
