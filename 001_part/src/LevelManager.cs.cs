/*
 * Resets and tracks per-level statistics kept in static fields, so other scripts read them without
 * a reference. Awake clears the counters, sets scene-mode flags from the inspector, counts energy,
 * gears and enemies by tag and name, and caches the player; Start records the start time.
 * CalculateTime folds elapsed time into the stored play total, keeps a best time per scene,
 * formats current and best times as m:ss.f strings and writes all results to PlayerPrefs.
 * Achievements go out through OpenFeint depending on platform.
 */
using UnityEngine;

[System.Serializable]
public class LevelManager : MonoBehaviour{
	
	public bool isThisMapScreen;
	public bool isLockScreen;
	public bool Invaders;
	public bool GunRange;
	public Color OutlineColor = Color.black;
	public Material OutlineMaterial;
	
	private float startTime;
	private int minutes;
	private int seconds;
	
	[System.NonSerialized]
	public static float LevelEnemies;
	
	[System.NonSerialized]
	public static float LevelEnergy;
	[System.NonSerialized]
	public static float LevelGears;
	[System.NonSerialized]
	public static string displayTime;
	[System.NonSerialized]
	public static string displayTimeMin;
	[System.NonSerialized]
	public static string displayTimeSec;
	[System.NonSerialized]
	public static float levelTime;
	[System.NonSerialized]
	public static float EnergyCollected;
	[System.NonSerialized]
	public static float EnemiesKilled;
	[System.NonSerialized]
	public static string CurrentPrefsLevel;
	[System.NonSerialized]
	public static GameObject player;
	[System.NonSerialized]
	public static Collider playerCollider;
	[System.NonSerialized]
	public static Transform playerTransform;
	[System.NonSerialized]
	public static bool LevelSelectScreen;
	[System.NonSerialized]
	public static bool GunRangeLevel;
	[System.NonSerialized]
	public static bool LockScreen;
	[System.NonSerialized]
	public static bool NoEnergyDrain;
	[System.NonSerialized]
	public static bool EndBossLevel;

	[System.NonSerialized]
	public static GameObject NoiseNode;
	[System.NonSerialized]
	public static float LeftBorder;
	[System.NonSerialized]
	public static float RightBorder;
	[System.NonSerialized]
	public static bool LeftBorderLocked;
	[System.NonSerialized]
	public static bool RightBorderLocked;
	static LevelManager (){
	}
	
	/// <summary>
	/// Runs in every scene holding this component, and the statics are shared, so the Awake that
	/// runs last sets them.
	/// </summary>
	public virtual void Awake (){
		if(OutlineMaterial)OutlineMaterial.color = OutlineColor;
		NoEnergyDrain = false;
		LevelSelectScreen = isThisMapScreen;
		LockScreen = isLockScreen;
		EndBossLevel = false;
		
		GunRangeLevel = GunRange;
		
		// Map screens and gun ranges set NoEnergyDrain; map screens also clear
		// PlayerControl.Halfway.
		if(isThisMapScreen){
			PlayerControl.Halfway = false;
			NoEnergyDrain = true;
		}
		
		if(GunRange)NoEnergyDrain = true;
		levelTime = 0.0f;
		LevelEnergy = 0.0f;
		LevelEnemies = 0.0f;
		LevelGears = 0.0f;
		EnergyCollected = 0.0f;
		EnemiesKilled = 0.0f;
		
		int LevelPickUpCount = 0;
		// Only exact names count: among objects tagged PickUp, PickUp and EnergyBall add to
		// LevelEnergy, PickUpGear and Gear add to LevelGears, and any other name is skipped. Three
		// EnergyBall objects and one Gear give 3 and 1.
		GameObject[] PickUpsNow = GameObject.FindGameObjectsWithTag("PickUp");
		for( int pickUpTotal = PickUpsNow.Length; LevelPickUpCount < pickUpTotal; LevelPickUpCount++ ) {
			if(PickUpsNow[LevelPickUpCount].name == "PickUp")LevelEnergy+=1;
			if(PickUpsNow[LevelPickUpCount].name == "EnergyBall")LevelEnergy+=1;
			if(PickUpsNow[LevelPickUpCount].name == "PickUpGear")LevelGears+=1;
			if(PickUpsNow[LevelPickUpCount].name == "Gear")LevelGears+=1;
		}
		
		int EnemiesNumber = 0;
		GameObject[] Enemies = GameObject.FindGameObjectsWithTag("Enemy");
		// Adds one per tagged enemy, so LevelEnemies ends equal to the number of Enemy-tagged
		// objects.
		for( int enemyTotal = Enemies.Length; EnemiesNumber < enemyTotal; EnemiesNumber++ ) {
			LevelEnemies+=1;
		}
		// A scene object named Player must exist here, since its collider and transform are read
		// at once.
		player = GameObject.Find("Player");
		playerCollider = player.collider;
		playerTransform = player.transform;
		
		CurrentPrefsLevel = Application.loadedLevelName;
		useGUILayout = false;
		
		if(GameObject.Find("NoiseNode")!=null)NoiseNode = GameObject.Find("NoiseNode");
	}
	
	public virtual void EnemyAchievements (){
		int TotalDestroyed = PlayerPrefs.GetInt("TotalEnemiesDestroyed");
		// Exact equality, so each achievement fires only when the total lands on that count, not
		// when it passes it.
		if(TotalDestroyed==10)SendAchievement("1008082");
		if(TotalDestroyed==30)SendAchievement("1008092");
		if(TotalDestroyed==75)SendAchievement("1006032");
		if(TotalDestroyed==150)SendAchievement("1008102");
		if(TotalDestroyed==300)SendAchievement("1008112");
		if(TotalDestroyed==500)SendAchievement("1008122");
	}
	
	/// <summary>
	/// On Android the ID must parse as an integer, and the message is posted only when an
	/// AndroidOpenFeint object exists; other platforms do nothing.
	/// </summary>
	public virtual void SendAchievement (string Achievement){
		if(Application.platform==RuntimePlatform.IPhonePlayer)OpenFeint.UnlockAchievement(Achievement);
		if(Application.platform==RuntimePlatform.Android){
			int achievementID = System.Int32.Parse(Achievement);
			if(GameObject.Find("AndroidOpenFeint")!=null){
						GameObject AndroidOpenFeint = GameObject.Find("AndroidOpenFeint");
						AndroidOpenFeint.SendMessage("PostAchievement", achievementID);
			}
		}
	}
	
	public virtual void Start (){
		startTime = Time.time;
	}
	
	/// <summary>
	/// Sets the outline material's color back to black when the scene ends or the app quits,
	/// undoing Awake's tint.
	/// </summary>
	public virtual void OnDestroy (){
		if(OutlineMaterial)OutlineMaterial.color = Color.black;
	}
	
	public virtual void OnApplicationQuit (){
		if(OutlineMaterial)OutlineMaterial.color = Color.black;
	}

	/// <summary>
	/// Stores elapsed time since Start plus the saved total, truncated to whole seconds: start at
	/// 5, now 65 and saved 100 gives 160.
	/// </summary>
	public virtual void CalculateTotalTime (){
		print((Time.time - startTime));
		levelTime = Time.time - startTime + PlayerPrefs.GetInt("TotalTimePlayed");
		
		PlayerPrefs.SetInt("TotalTimePlayed",((int)(levelTime)));
	}
	
	public virtual void CalculateTime (){
		// Awake zeroes levelTime, so this is normally just the time since Start.
		levelTime += (Time.time - startTime);
		float totalTimePlayed = levelTime + PlayerPrefs.GetInt("TotalTimePlayed");
		PlayerPrefs.SetInt("TotalTimePlayed",((int)(totalTimePlayed)));
		
		// In Invaders mode the score is Timer.timeLeft and a larger value is best; otherwise a
		// smaller time is best. The first run stores the current value, which then equals itself
		// and stays.
		if(Invaders)levelTime = Timer.timeLeft;
		var bestTimeKey = CurrentPrefsLevel + "Time";
		if(!PlayerPrefs.HasKey(bestTimeKey))PlayerPrefs.SetFloat(bestTimeKey, levelTime);
		if(PlayerPrefs.HasKey(bestTimeKey)){
			if(Invaders){
				if(levelTime > PlayerPrefs.GetFloat(bestTimeKey))PlayerPrefs.SetFloat(bestTimeKey, levelTime); 
			}else{
				if(levelTime < PlayerPrefs.GetFloat(bestTimeKey))PlayerPrefs.SetFloat(bestTimeKey, levelTime); 
			}
		}
		var hsLevelTime = PlayerPrefs.GetFloat(bestTimeKey);
		// Works in hundredths: 83.47 s gives 8347, minutes floor(8347/6000)=1, seconds
		// floor(2347/100)=23 and fraction 47/10=4.7, which {2:0} rounds, so it shows 1:23.5.
		hsLevelTime *= 100.0f;
		var hsMinutes = Mathf.FloorToInt(hsLevelTime / 6000);
		var hsSeconds = Mathf.FloorToInt(hsLevelTime % 6000 / 100);
		var hsFraction = (hsLevelTime % 100)/10;
		
		var hsDisplayTime = string.Format("{0:0}:{1:00}.{2:0}", hsMinutes, hsSeconds, hsFraction);  
		var hsDisplayTimeMin = string.Format("{0:0}", hsMinutes);  
		var hsDisplayTimeSec = string.Format("{0:00}", hsSeconds);  
		
		// levelTime stays scaled by 100 after this, so the static and the levelTime pref hold
		// hundredths of a second.
		levelTime *= 100.0f;
		minutes = (int)(levelTime / 6000);
	    seconds = (int)(levelTime % 6000 / 100);
	    float fraction = (levelTime % 100)/10;
		
		
		displayTime = string.Format("{0:0}:{1:00}.{2:0}", minutes, seconds, fraction);  
		displayTimeMin = string.Format("{0:0}", minutes);  
		displayTimeSec = string.Format("{0:00}", seconds);  
		
		PlayerPrefs.SetString("displayTimeBest", hsDisplayTime);
		PlayerPrefs.SetString("displayTimeMinBest", hsDisplayTimeMin);
		PlayerPrefs.SetString("displayTimeSecBest", hsDisplayTimeSec);
		
		PlayerPrefs.SetString("displayTime", displayTime);
		PlayerPrefs.SetString("displayTimeMin", displayTimeMin);
		PlayerPrefs.SetString("displayTimeSec", displayTimeSec);
		PlayerPrefs.SetFloat("levelTime",levelTime);
		PlayerPrefs.SetFloat("LevelEnergy",LevelEnergy);
		PlayerPrefs.SetFloat("EnergyCollected",EnergyCollected);
		PlayerPrefs.SetFloat("LevelEnemies",LevelEnemies);
		PlayerPrefs.SetFloat("EnemiesKilled",EnemiesKilled);
		PlayerPrefs.SetFloat("LevelGears",LevelGears);
		// Gears collected come from PlayerControl.TotalGears, not from counts kept here.
		PlayerPrefs.SetFloat("GearsCollected",PlayerControl.TotalGears);
		
	}
	
	public virtual void Main (){
	}
	
}
