/*
 * Runs the end-of-level results screen. Start reads the finished run from PlayerPrefs, turns the
 * energy, enemy and gear counts into percentages, derives a level score and adds it to the saved
 * running total. A chain of coroutines then counts each figure up on screen in a fixed order:
 * energy, enemies, gears, level score, then total. Each coroutine starts the next only once its
 * own count has finished. Every category that reaches 100% raises ScoreRating, and each per-level
 * best is saved on the way. ShowRewards runs last, so it sees the final rating when it picks the
 * coin, face, coin reward and door value.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.Cloud.Analytics;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class LevelEnd_Score : MonoBehaviour
{
	/// <summary>
	/// Receives the two SendMessage calls made in FinishTally once the rewards are shown.
	/// </summary>
	public GameObject GUIController;
	
	public Transform guiPoints;
	public Transform guiTimeMin;
	public Transform guiTimeSec;
	public Transform guiLevelPoints;
	public Transform guiEnergy;
	public Transform guiEnemy;
	public Transform guiGears;
	public Transform guiTotalPoints;
	
	public Transform guiTimeMinBest;
	public Transform guiTimeSecBest;
	public Transform guiEnergyBest;
	public Transform guiEnemyBest;
	public Transform guiGearsBest;
	public Transform guiLevelPointsBest;
	
	public GameObject CoinObject;
	public Material OutlineMaterial;
	public Material BronzeMaterial;
	public Material SilverMaterial;
	public Material GoldMaterial;
	
	public GameObject RobotoHeadObject;
	public GameObject RobotoEyeObject;
	public int FaceMaterialID;
	/// <summary>
	/// Index into the eye renderer's materials array whose main texture ShowRewards replaces.
	/// </summary>
	public int EyeMaterialID = 0;
	public GameObject RobotoCinematic;
	/// <summary>
	/// ShowRewards uses entry 0 for ratings 0 to 2 and entry 1 for rating 3, so at least two
	/// textures are needed.
	/// </summary>
	public Texture[] EyeTextures;
	
	public GameObject NextButton;
	public GameObject RetryButton;
	public GameObject SubmitButton;
	public GameObject LeaderBoardButton;
	public GameObject SubmitText;
	public GameObject LeaderText;
	public GameObject BoardText;
	
	public AudioClip TallySound;
	public AudioClip RewardSound;
	
	public Material GoldTextMaterial;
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
	private SpriteText guiGearsTextMesh;
	private SpriteText guiTotalPointsTextMesh;
	
	private SpriteText guiTimeMinTextMeshBest;
	private SpriteText guiTimeSecTextMeshBest;
	private SpriteText guiEnergyTextMeshBest;
	private SpriteText guiEnemyTextMeshBest;
	private SpriteText guiGearsTextMeshBest;
	private SpriteText guiLevelPointsTextMeshBest;
	
	private bool StartTally = false;
	/// <summary>
	/// Delay in seconds between each counting step of the tally coroutines.
	/// </summary>
	private float TallyRate = 0.01f;
	
	private int levelEnergy = 0;
	private int levelEnemies = 0;
	private int levelScore = 0;
	private int levelGears = 0;
	/// <summary>
	/// Saved total after this level, computed in Start and used as the target of the final count
	/// and the score achievements.
	/// </summary>
	private int newPlayerScore = 0;
	
	private bool EnergyTallyComplete = false;
	private float EnergyTallyUpdate = 0;
	private float EnergyTally = 0;
	
	private bool EnemiesTallyComplete = false;
	private float EnemiesTallyUpdate = 0;
	private float EnemiesTally = 0;
	
	private bool GearsTallyComplete = false;
	private float GearsTallyUpdate = 0;
	private float GearsTally = 0;
	
	private bool ScoreTallyComplete = false;
	private float ScoreTallyUpdate = 0;
	private int ScoreTally = 0;
	
	private bool TotalTallyComplete = false;
	private float TotalTallyUpdate = 0;
	private int TotalTally = 0;
	
	private bool CoinComplete = false;
	/// <summary>
	/// Set only in TallyLevelScore, when this run beats or first creates the level's best points.
	/// </summary>
	private bool NewBestScore = false;
	
	private GameObject LocalSubmit;
	private GameObject LocalLeader;
	/// <summary>
	/// Number of categories (energy, enemies, gears) that reached 100%, so it ranges from 0 to 3
	/// and matches the four switch cases in ShowRewards.
	/// </summary>
	private int ScoreRating = 0;
	
	public virtual void Awake ()
	{
		guiPointsTextMesh = ((SpriteText)guiPoints.GetComponent(typeof(SpriteText)));
		guiTimeMinTextMesh = ((SpriteText)guiTimeMin.GetComponent(typeof(SpriteText)));
		guiTimeSecTextMesh = ((SpriteText)guiTimeSec.GetComponent(typeof(SpriteText)));
		guiLevelPointsTextMesh = ((SpriteText)guiLevelPoints.GetComponent(typeof(SpriteText)));
		guiEnergyTextMesh = ((SpriteText)guiEnergy.GetComponent(typeof(SpriteText)));
		guiEnemyTextMesh = ((SpriteText)guiEnemy.GetComponent(typeof(SpriteText)));
		guiGearsTextMesh = ((SpriteText)guiGears.GetComponent(typeof(SpriteText)));
		guiTotalPointsTextMesh = ((SpriteText)guiTotalPoints.GetComponent(typeof(SpriteText)));
		
		guiTimeMinTextMeshBest = ((SpriteText)guiTimeMinBest.GetComponent(typeof(SpriteText)));
		guiTimeSecTextMeshBest = ((SpriteText)guiTimeSecBest.GetComponent(typeof(SpriteText)));
		guiEnergyTextMeshBest = ((SpriteText)guiEnergyBest.GetComponent(typeof(SpriteText)));
		guiEnemyTextMeshBest = ((SpriteText)guiEnemyBest.GetComponent(typeof(SpriteText)));
		guiGearsTextMeshBest = ((SpriteText)guiGearsBest.GetComponent(typeof(SpriteText)));
		guiLevelPointsTextMeshBest = ((SpriteText)guiLevelPointsBest.GetComponent(typeof(SpriteText)));
		
		NewBestScore = false;
		
		// The coin reward display stays hidden until ShowRewards grants coins.
		GoldNumber.renderer.enabled = false;
		GoldX.renderer.enabled = false;
		GoldCoin.renderer.enabled = false;
		
		// These objects are looked up by name and may be absent, hence the null checks before
		// deactivating them.
		LocalSubmit = GameObject.Find("Local_Submit");
		LocalLeader = GameObject.Find("Local_Leaderboards");
		if (LocalSubmit!=null)
			LocalSubmit.active = false;
		
		if (LocalLeader!=null)
			LocalLeader.active = false;
	}
	
	public virtual IEnumerator Start ()
	{
		guiTimeMinTextMesh.Text = PlayerPrefs.GetString("displayTimeMin");
		guiTimeSecTextMesh.Text = PlayerPrefs.GetString("displayTimeSec");
		
		guiTimeMinTextMeshBest.Text = PlayerPrefs.GetString("displayTimeMinBest");
		guiTimeSecTextMeshBest.Text = PlayerPrefs.GetString("displayTimeSecBest");
		
		// Float division happens before the int cast, so the result is truncated. For example, 7
		// collected of 8 gives 0.875 × 100 = 87.5, shown as 87.
		levelEnergy = (int)(PlayerPrefs.GetFloat("EnergyCollected") / PlayerPrefs.GetFloat("LevelEnergy") * 100);
		levelEnemies = (int)(PlayerPrefs.GetFloat("EnemiesKilled") / PlayerPrefs.GetFloat("LevelEnemies") * 100);
		levelGears = (int)(PlayerPrefs.GetFloat("GearsCollected") / PlayerPrefs.GetFloat("LevelGears") * 100);		
		
		// Faster runs earn more. A levelTime of 3000 gives 12000, and any levelTime above 15000
		// makes the bonus negative.
		int timeBonus = (int)(15000-PlayerPrefs.GetFloat("levelTime"));
		
		 // Example: 100% energy, 50% enemies, 80% gears and a 12000 time bonus give 8200 + 5850 +
		 // 2480 + 12000 = 28530.
		 levelScore = (levelEnergy*82) + (levelEnemies*117) + (levelGears*31) + timeBonus;
		// TotalTally keeps the pre-level total so the display starts from it while the new total
		// is already saved.
		TotalTally = PlayerPrefs.GetInt("PlayerPoints");
		newPlayerScore = TotalTally + levelScore;
		
		// The new total is stored before any animation runs, so leaving the screen early still
		// keeps the points.
		PlayerPrefs.SetInt("PlayerPoints", newPlayerScore);
		guiTotalPointsTextMesh.Text = ""+TotalTally;
		PlayerPrefs.SetInt("MusicStartTime", 0);

		CheckEnemiesKilled();
		
		yield return new WaitForSeconds(0.5f);
		// Starts the chain. Each tally coroutine launches the next at its end, so the categories
		// never count in parallel.
		StartCoroutine_Auto(TallyEnergy());
	}
	
	public virtual void CheckEnemiesKilled ()
	{
		int enemiesKilled = PlayerPrefs.GetInt("TotalEnemiesDestroyed");
		
		// These are exact matches, so each achievement fires only when the saved count equals the
		// threshold at this moment.
		if (enemiesKilled==10)
			SendAchievement("1008082");
		if (enemiesKilled==30)
			SendAchievement("1008092");
		if (enemiesKilled==75)
			SendAchievement("1006032");
		if (enemiesKilled==150)
			SendAchievement("1008102");
		if (enemiesKilled==300)
			SendAchievement("1008112");
		if (enemiesKilled==500)
			SendAchievement("1008122");
	}

	public virtual IEnumerator TallyEnergy ()
	{
		if (!audio.isPlaying)
			audio.Play();
				
		// Counts up in steps of 2, showing only even values below the target. The exact value is
		// written after the loop, so 87 shows 0, 2, …, 86 and then 87.
		for(int i = 0; i < levelEnergy; i+=2)
		{
			guiEnergyTextMesh.Text = string.Empty+i+"%";
			yield return new WaitForSeconds(TallyRate);
		}
		
		audio.Stop();
		
		// A full category turns its number gold and adds one to the rating that ShowRewards reads
		// later.
		if (levelEnergy >= 100)
		{
			ScoreRating++;
			guiEnergy.renderer.material = GoldTextMaterial;
			GoldNumber.audio.Play();
		}
		guiEnergyTextMesh.Text = string.Empty+levelEnergy+"%";
		
		// Best values are kept per level under the level's prefs name plus a category suffix.
		string LevelBestEnergyPref = LevelManager.CurrentPrefsLevel+"Energy";
		
		// The first completion stores the value unconditionally. Later runs overwrite it only when
		// strictly higher, and the displayed best is read back from prefs either way.
		if (!PlayerPrefs.HasKey(LevelBestEnergyPref))
		{	
			PlayerPrefs.SetInt(LevelBestEnergyPref, levelEnergy);
		}
		else
		{	
			if (levelEnergy > PlayerPrefs.GetInt(LevelBestEnergyPref))
			{
				PlayerPrefs.SetInt(LevelBestEnergyPref, levelEnergy);
			}
		}
		guiEnergyTextMeshBest.Text = string.Empty+PlayerPrefs.GetInt(LevelBestEnergyPref)+"%";
		StartCoroutine_Auto(TallyEnemies());
	}
	
	public virtual IEnumerator TallyEnemies ()
	{
		if (!audio.isPlaying)
			audio.Play();
		
		for(int i = 0; i < levelEnemies; i+=2)
		{
			guiEnemyTextMesh.Text = string.Empty+i+"%";
			yield return new WaitForSeconds(TallyRate);
		}
		
		audio.Stop();
		
		if (levelEnemies >= 100)
		{
			ScoreRating++;
			guiEnemy.renderer.material = GoldTextMaterial;
			GoldNumber.audio.Play();
		}
		guiEnemyTextMesh.Text = string.Empty+levelEnemies+"%";
		
		string LevelBestEnemiesPref = LevelManager.CurrentPrefsLevel+"Enemies";
		
		if (!PlayerPrefs.HasKey(LevelBestEnemiesPref))
		{	
			PlayerPrefs.SetInt(LevelBestEnemiesPref, levelEnemies);
		}
		else
		{	
			if (levelEnemies > PlayerPrefs.GetInt(LevelBestEnemiesPref))
			{
				PlayerPrefs.SetInt(LevelBestEnemiesPref, levelEnemies);
			}
		}
		guiEnemyTextMeshBest.Text = string.Empty+PlayerPrefs.GetInt(LevelBestEnemiesPref)+"%";
		StartCoroutine_Auto(TallyGears());
	}
	
	public virtual IEnumerator TallyGears ()
	{
		if (!audio.isPlaying)
			audio.Play();
		
		for(int i = 0; i < levelGears; i+=2)
		{
			guiGearsTextMesh.Text = string.Empty+i+"%";
			yield return new WaitForSeconds(TallyRate);
		}
		audio.Stop();
		
		if (levelGears >= 100)
		{
			ScoreRating++;
			guiGears.renderer.material = GoldTextMaterial;
			GoldNumber.audio.Play();
		}
		guiGearsTextMesh.Text = string.Empty+levelGears+"%";
		
		string LevelBestGearsPref = LevelManager.CurrentPrefsLevel+"Gears";
		
		if (!PlayerPrefs.HasKey(LevelBestGearsPref))
		{	
			PlayerPrefs.SetInt(LevelBestGearsPref, levelGears);
		}
		else
		{	
			if (levelGears > PlayerPrefs.GetInt(LevelBestGearsPref))
			{
				PlayerPrefs.SetInt(LevelBestGearsPref, levelGears);
			}
		}
		guiGearsTextMeshBest.Text = string.Empty+PlayerPrefs.GetInt(LevelBestGearsPref)+"%";
		StartCoroutine_Auto(TallyLevelScore());
	}
	
	public virtual IEnumerator TallyLevelScore ()
	{
		if (!audio.isPlaying)
			audio.Play();
				
		// Steps of 500 keep large scores quick. For 28530 the loop shows 0 to 28500 and then the
		// exact value.
		for(int i = 0; i < levelScore; i += 500)
		{
			guiLevelPointsTextMesh.Text = string.Empty+i;
			yield return new WaitForSeconds(TallyRate);
		}
		audio.Stop();
		guiLevelPointsTextMesh.Text = string.Empty+levelScore;
		string LevelBestPointsPref = LevelManager.CurrentPrefsLevel+"Points";
		
		if (!PlayerPrefs.HasKey(LevelBestPointsPref))
		{	
			PlayerPrefs.SetInt(LevelBestPointsPref, levelScore);
			// Flags a new best for ShowLeaderboardButtons, which shows the submit option only when
			// this is true.
			NewBestScore = true;
		}
		else
		{	
			if (levelScore > PlayerPrefs.GetInt(LevelBestPointsPref))
			{
				PlayerPrefs.SetInt(LevelBestPointsPref, levelScore);
				NewBestScore = true;
			}
		}
		guiLevelPointsTextMeshBest.Text = string.Empty+PlayerPrefs.GetInt(LevelBestPointsPref);
		StartCoroutine_Auto(TallyTotalScore());
	}
	
	public virtual IEnumerator TallyTotalScore ()
	{
		if (!audio.isPlaying)
			audio.Play();
		
		// Counts the whole new total from zero in steps of 10000 rather than from the old total
		// shown earlier.
		for(int i = 0; i < newPlayerScore; i += 10000)
		{
			guiTotalPointsTextMesh.Text = string.Empty+i;
			yield return new WaitForSeconds(TallyRate);
		}
		audio.Stop();
		
		guiTotalPointsTextMesh.Text = string.Empty+newPlayerScore;
		ShowRewards();
	}
	
	public virtual void ShowRewards ()
	{
		audio.PlayOneShot(RewardSound);
		
		int _PlayerCoins = PlayerPrefs.GetInt("PlayerCoins");
		bool _Animate = false;
		bool _Unlock = false;
		
		// The analytics event is sent only when the integration manager exists in the scene.
		if (UnityAnalyticsIntegration.Manager != null)
	    {
	        // Send an event
	        var eventData = new Dictionary<string,object>();
	        eventData["ScoreRating"] = ScoreRating;
	
	        UnityAnalytics.CustomEvent("LevelCompleted", eventData);
	    }
		
		// The rating picks the coin material, the door value, the face expression and eye texture,
		// and the coin reward: 0, 25, 75 or 150.
		switch (ScoreRating)
		{
			case 0:
				CoinObject.renderer.material = BronzeMaterial;
				
				// The level's door value is only ever raised, so a weaker rerun never lowers an
				// earlier medal.
				if (PlayerPrefs.GetInt(LevelLoadDoor.currentLevel) < 2)
					PlayerPrefs.SetInt(LevelLoadDoor.currentLevel, 2);
				
				RobotoCinematic.SendMessage("SetFacialExpression", "_ClosedSmile_");
				RobotoEyeObject.renderer.materials[EyeMaterialID].mainTexture = EyeTextures[0];
				break;
			case 1:
				CoinObject.renderer.material = BronzeMaterial;
				
				if (PlayerPrefs.GetInt(LevelLoadDoor.currentLevel) < 2)
					PlayerPrefs.SetInt(LevelLoadDoor.currentLevel, 2);
				
				RobotoCinematic.SendMessage("SetFacialExpression", "_ClosedSmile_");
				RobotoEyeObject.renderer.materials[EyeMaterialID].mainTexture = EyeTextures[0];
				
				_PlayerCoins += 25;
				GoldTextNumber.Text = "25";
				_Animate = true;
				break;
			case 2:
				CoinObject.renderer.material = SilverMaterial;
				
				if (PlayerPrefs.GetInt(LevelLoadDoor.currentLevel) < 3)
					PlayerPrefs.SetInt(LevelLoadDoor.currentLevel, 3);
				
				RobotoCinematic.SendMessage("SetFacialExpression", "_Smile_");
				RobotoEyeObject.renderer.materials[EyeMaterialID].mainTexture = EyeTextures[0];
				
				_PlayerCoins += 75;
				GoldTextNumber.Text = "75";
				_Animate = true;
				
				break;
			
			case 3:
				CoinObject.renderer.material = GoldMaterial;
				// The gold gear is granted only the first time the door value reaches 4, and
				// _Unlock then reports a possible new unlock to the buttons.
				if (PlayerPrefs.GetInt(LevelLoadDoor.currentLevel) < 4)
				{
					PlayerPrefs.SetInt(LevelLoadDoor.currentLevel, 4);
					
					// new plus 1 gold gear unlock
					PlayerPrefs.SetInt("TotalGoldGears", PlayerPrefs.GetInt("TotalGoldGears") + 1);
					_Unlock = true;
				}
				
				RobotoCinematic.SendMessage("SetFacialExpression", "_TongueSmile_");
				RobotoEyeObject.renderer.materials[EyeMaterialID].mainTexture = EyeTextures[1];
				
				_PlayerCoins += 150;
				GoldTextNumber.Text = "150";
				_Animate = true;
				
				
				break;
		}

		// Rating 0 grants no coins, so the display stays hidden and PlayerCoins is left untouched.
		if (_Animate == true)
		{	
			GoldNumber.renderer.enabled = true;
			GoldX.renderer.enabled = true;
			GoldCoin.renderer.enabled = true;
			
			GoldNumber.animation.Play();
			GoldNumber.audio.Play();
			PlayerPrefs.SetInt("PlayerCoins", _PlayerCoins);
		}
		
		// Runs after the whole tally chain, so it receives the final rating.
		FinishTally(_Unlock, LevelLoadDoor.currentLevel, ScoreRating);
	}
	
	public virtual void FinishTally (bool testNewWorldUnlock, string level, int score)
	{
		var data = new Dictionary<string,object>();
		// Substring(5) drops the first five characters, so "Level_01" becomes "01" and the name
		// sent is "LEVEL 01".
		data["LevelName"] = "LEVEL "+level.Substring(5); // "Level_01"
		data["Score"] = score;
		GUIController.SendMessage("EndEveryPlayRecording", data);
		GUIController.SendMessage("BringInButtons", testNewWorldUnlock);
	}
	
	public virtual void ShowLeaderboardButtons ()
	{
		// Score and door achievements are checked again each time this is called.
		GetScoreAchievements();
		GetDoorAchievements();
		
		if (NewBestScore)
		{	
			// These four languages use the separately found local submit object, while all others
			// use SubmitText.
			if (Language.useLang == LanguageCode.Russian || Language.useLang == LanguageCode.French || Language.useLang == LanguageCode.German || Language.useLang == LanguageCode.Italian)
				LocalSubmit.active = true;
			else
				SubmitText.active = true;
		}
	}
	
	public virtual void GetDoorAchievements ()
	{
		int i;
		int totalDoorsOpen = 0;
		string prefsString;
		int doorValue;
		
		// Sums 33 door values across four worlds of 3, 10, 10 and 10 levels. The total 132 equals
		// 33 × 4, the highest value ShowRewards writes.
		for (i=0; i<3; i++)
		{
			prefsString = "Level0-"+(i+1)+"";
			doorValue = PlayerPrefs.GetInt(prefsString);
			totalDoorsOpen+=doorValue;
		}
		
		for (i=0; i<10; i++)
		{
			prefsString = "Level1-"+(i+1)+"";
			doorValue = PlayerPrefs.GetInt(prefsString);
			totalDoorsOpen+=doorValue;
		}
		
		for (i=0; i<10; i++)
		{
			prefsString = "Level2-"+(i+1)+"";
			doorValue = PlayerPrefs.GetInt(prefsString);
			totalDoorsOpen+=doorValue;
		}
		
		for (i=0; i<10; i++)
		{
			prefsString = "Level3-"+(i+1)+"";
			doorValue = PlayerPrefs.GetInt(prefsString);
			totalDoorsOpen+=doorValue;
		}
		
		if (totalDoorsOpen == 132)
			SendAchievement("1067702");
		
	}
	
	public virtual void GetScoreAchievements ()
	{
		// The thresholds are cumulative. A total of 300000 sends the first two achievements, and
		// each call sends them again.
		if (newPlayerScore >= 100000)
			SendAchievement("1008132");
		
		if (newPlayerScore >= 250000)
			SendAchievement("1008142");
		
		if (newPlayerScore >= 500000)
			SendAchievement("1008152");
		
		if (newPlayerScore >= 1000000)
			SendAchievement("1008162");
		
		if (newPlayerScore >= 5000000)
			SendAchievement("1008172");
	}
	
	public virtual void SendAchievement (string Achievement)
	{
		// On iPhone the string ID goes straight to the achievement service. On Android it is
		// parsed to an int and sent by message to a scene object found by name.
		if (Application.platform == RuntimePlatform.IPhonePlayer)
			OpenFeint.UnlockAchievement(Achievement);
		
		if (Application.platform == RuntimePlatform.Android)
		{
			int newAchievementID = UnityBuiltins.parseInt(Achievement);
			// Check for Opf Igniter
			if (GameObject.Find("AndroidOpenFeint") != null)
			{
				GameObject androidOpenFeint = GameObject.Find("AndroidOpenFeint");
				androidOpenFeint.SendMessage("PostAchievement", newAchievementID);
			}
		}
	}
		
	public virtual void SetLevelHighScores ()
	{
    	// This uses its own key, made from MapButton's level name plus " BestScore", and
    	// PlayerControl's points, independent of the Points best saved in TallyLevelScore.
    	string pointsKey = MapButton.currentPrefsLevel + " BestScore";  
    	if (PlayerPrefs.HasKey(pointsKey))
    	{
            if (PlayerPrefs.GetInt(pointsKey) < PlayerControl.CurrentLevelPoints)
                PlayerPrefs.SetInt(pointsKey, PlayerControl.CurrentLevelPoints);  
    	}
    	else
            PlayerPrefs.SetInt(pointsKey, PlayerControl.CurrentLevelPoints);
	}
}
