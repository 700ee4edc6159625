using UnityEngine;
[System.Serializable]
public class TextPrefsAssign : MonoBehaviour {
	
	public SpriteText GuiText;
	public string PrefName; //Name of the PrefName to retrieve
	public bool DisplayAsTime=false; //Display int as Time or not, in other words minutes and seconds
	private float Amount;

	public void Awake (){ //Set the PlayerPrefs as the time/int of selected text/Prefname
		// A missing pref reads as 0.
		Amount = PlayerPrefs.GetInt(PrefName);
		if(Amount > 9999999 && DisplayAsTime == false)
			Amount = 9999999; //Prevents more than 7 digits from being shown on the scoreboard

		if(DisplayAsTime){
		// Example: 3725 seconds gives 1 hour, 2 minutes, 5 seconds, shown "01:02:05".
		if(Amount > 359999)//359999 means 99 hours, 59 mins and 59 seconds, have to input your own max time
            Amount = 359999;//Its all based on the scoreboard system meaning strings will cause problems when comparing / calculating
		    //the resulting time, so there must be this check
		    int hours = Mathf.FloorToInt(Amount / 3600);
            int minutes = Mathf.FloorToInt((Amount % 3600) / 60);
            int seconds = Mathf.FloorToInt(Amount % 60);   //Floor to the lowest whole integer
            string strTime = string.Format("{0:00}:{1:00}:{2:00}", hours, minutes, seconds);  //Display it as strings and have a place to for the int to plug ino
        GuiText.Text  = "" + strTime;}

        else

		GuiText.Text  = "" + Amount;} //Dont add the conversion from seconds to minutes and hours
}
