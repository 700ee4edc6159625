using UnityEngine;
[System.Serializable]
public class Timer : MonoBehaviour {
	
public SpriteText Display;
	private float startTime;
	private float restSeconds;
	private int displayMinutes;

	static public float timeLeft;
	static public string lapTime; //I know its unused, but its just to send messages to this timer and get a timeclick out of it
    static public float totalTime;
	
	public float countDownSeconds;
	public bool countDown=true;
	
	public string LevelToLoad;

	public void Start (){
		displayMinutes = 0;
		// Kept to the fraction of a second, so the countdown runs its whole length.
		startTime = Time.time;

		if(countDown == false){ //If countdown is wrong, i.e. set to count up then set the countdown seconds to 0
			countDownSeconds = 0;}}

	public void Update (){
		float time = Time.time - startTime;

		if(countDown == false){
		timeLeft = countDownSeconds + time;
		displayMinutes = (int)((time + countDownSeconds)/60);}

		else{
		timeLeft = countDownSeconds - time;
		displayMinutes = (int)(timeLeft/60);
		if(timeLeft < 0){
			// Resets the stored gun to the range default before leaving a gun range level.
			if (LevelManager.GunRangeLevel) PlayerPrefs.SetInt("CurrentGun", GunRangeController.defaultGun);
			Application.LoadLevel(LevelToLoad);}} //Have to restart the level because it time ran out

		// Rounds to three decimals, e.g. 12.34567 becomes 12.346.
		float secondsClock = Mathf.Round(timeLeft*Mathf.Pow(10,3))/Mathf.Pow(10,3);

		if(secondsClock>=60){
			secondsClock-=(60*displayMinutes);}

		// Minutes show only from one minute on; output looks like "05.3" or "2:05.0".
		string textClock= string.Format(displayMinutes > 0 ? "{0}:{1:00.0}" : "{1:00.0}",
            displayMinutes, secondsClock ) ;

		Display.Text = textClock;}}
