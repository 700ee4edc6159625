using UnityEngine;
using System;

/// <summary>
/// Count up starts from zero; count down starts from TimerLengthInSeconds.
/// </summary>
//Select the type of timer to show

[System.Serializable]
public class Timer1 : MonoBehaviour {
	[Header ("Display using This")]   //Then display time as spritetext or textmesh
	public SpriteText TextDisplay;  //display the result of the timer
    [Header ("Display using Children")] //To be used if wants to show seconds, minutes and milliseconds seperatedly
	public bool DisplayOnChildren; //Display on children
	public SpriteText TextDisplayMin;
	public SpriteText TextDisplaySec;
	public SpriteText TextDisplayTenths; //As you might have noted if you used the countdown timer the milliseconds isnt so accurate
	//because it works by rounding up the result, this is to enhance it.
	
	public TimerType type = TimerType.CountDown;
	public DisplayType display = DisplayType.Seconds; // change this after ur needs
	
	public float TimerLengthInSeconds;  //Countdown timer length
	public bool StartOnLevelLoad; //Does it start on level load or does it start by someone sending it a messge?
	
	/// <summary>
	/// When on, the display stays hidden until fewer than emergencyTime seconds remain.
	/// </summary>
	public bool EmergencyTimer;//Displays timer when more than the specified seconds counted down
	public int emergencyTime=10;  //The idea is that this time is not visible to player immediately.
	//The timer is greyed out until it goes passed a certain threshhold, here 10 seconds.
	
	public GameObject ScriptWithMethodToInvoke; //Choose the GameObject where there is a script with a function you want to make,
	//a typical wil be the player script, to get the device to restart the scene after the time has gone out
	public string MethodToInvoke; //Choose the method here
	public string MethodToReset;  //If you want a method restarted after its done and able to go again, mainly when it is supposed to be
	//used over and over
	
	public float Delay; //Delay before the method is invoked
	private float startTime;
	
	[HideInInspector] //To keep track of time and minimise variable
	public int Minutes;
	[HideInInspector]
	public float currentTime;
	private string displayTime;
	
	private bool TimerActive;
	
	/// <summary>
	/// Switches the single renderer or all three child displays, so the child fields must be set
	/// when DisplayOnChildren is on.
	/// </summary>
	public void SetRenderer (bool val){ //The levels that turn in/off to used that type of timer are switched off in the editeur to make
	//it less clunky, and have to keep bearing in mind whether the turn into rendererforchildren or renderer
		if(!DisplayOnChildren){
			renderer.enabled = val;}
		
		else{
			TextDisplayMin.gameObject.renderer.enabled = val;
			TextDisplaySec.gameObject.renderer.enabled = val;  //To both find the seconds, milliseconds and the minutes
			TextDisplayTenths.gameObject.renderer.enabled = val;}}
	
	public void Awake (){
		if(EmergencyTimer==true) SetRenderer(false); }//if ET=true, renderer is off
	
	
	public void Start (){
		DisplayProperTime(); //Make sure the time is displayed in the proper way, so to counter the display having what might be rn as the
		//time of the respective timers as default, and it looks tidy
		if(StartOnLevelLoad){
			BeginTimer();
		}}
	


    /// <summary>
    /// Resets minutes and start time; count up also clears the length, so it always starts from
    /// zero.
    /// </summary>
    public void BeginTimer (){ //used as a differnet starttimer, to be used with object that have it set from the beginning
		TimerActive = true;
		Minutes = 0;
		startTime =   Time.time;
		
		if (type == TimerType.CountUp) //If countup is selected
			TimerLengthInSeconds = 0; //time length is 0, else countdown is selected and must be set in editor
        if(EmergencyTimer) SetRenderer(false); //Set the timer off for emergencytimer
	}
	
	
	/// <summary>
	/// Keeps TimerLengthInSeconds, so count up continues from that value rather than zero.
	/// </summary>
	public void StartCountUp (){ // a support function to be used with the particular usage of "timer resets+start timer,
	//mainly finished levels and countout timers
		type = TimerType.CountUp;
		startTime = Time.time;
		TimerActive = true;}
	
	public void SetNewTime (float NewTime){ // To change its time and Display properly
		TimerLengthInSeconds = NewTime;
		DisplayProperTime();}
	
	
	
	/// <summary>
	/// Sets the resting display before the timer runs; count up always shows zero.
	/// </summary>
	public void DisplayProperTime (){ //To display the adjusted time/or non-adjusted one (cas standard) of the timer to
		//its specified way. Times like 60 for countdown timer are supposed to be 1.00 at the display
		switch(type){
		case TimerType.CountUp:
			currentTime = 0;
			Minutes = 0;
			break;
			
		case TimerType.CountDown:
			currentTime = TimerLengthInSeconds;
			Minutes = (int)TimerLengthInSeconds /60;
			break;}
		
		TimeSpan TimerSpan = TimeSpan.FromSeconds(currentTime);
		float tenths = 0;
		
		switch(display){
			
		case DisplayType.Seconds:
			displayTime = string.Format("{0:D2}",(int)currentTime);
			break;
		case DisplayType.Tenths:
			// Milliseconds divided by 100 is integer division, so Round does nothing: 870 ms gives
			// 8.
			tenths =  Mathf.Round( (TimerSpan.Milliseconds/ 100)) ;
			displayTime = String.Format("{0:D2}.{1:0}", (int)currentTime,tenths);
			break;
		case DisplayType.Hundreths:
			float hundreths =  Mathf.Round((TimerSpan.Milliseconds / 10)) ;
			displayTime = String.Format("{0:D2}.{1:00}", (int)currentTime,hundreths);
			break;
		case DisplayType.MinutesWithSeconds:
			displayTime = String.Format("{0:D2}.{1:D2}", TimerSpan.Minutes,TimerSpan.Seconds);
			break;
		case DisplayType.MinutesWithTenths:
			tenths =  Mathf.Floor( (TimerSpan.Milliseconds/ 100)) ;
			// Minutes only show up to an hour since TimeSpan.Minutes wraps at 60.
			displayTime = String.Format("{0:D1}.{1:D2}.{2:0}", TimerSpan.Minutes,TimerSpan.Seconds,tenths);
			break;
		case DisplayType.MinutesWithHundreths:
			var hundreths2 =  Mathf.Round((TimerSpan.Milliseconds / 10)) ;
			displayTime = String.Format("{0:D2}.{1:D2}.{2:00}", TimerSpan.Minutes,TimerSpan.Seconds,hundreths2);
			break;}
		
		
		if(!DisplayOnChildren)
			TextDisplay.Text = displayTime;
		
		else{
			TextDisplayMin.Text = string.Format("{0:D1}",TimerSpan.Minutes);
			TextDisplaySec.Text = string.Format("{0:D2}",TimerSpan.Seconds);  //Else display it on minutes, seconds and millisecs childern
			TextDisplayTenths.Text = string.Format("{0:0}",tenths);}}
	
	public void Update (){
		if(TimerActive == false)  //If timer is off, dont continue with counting down or up
			return;
		
		float time = Time.time - startTime;  //start the timer if its on
		
		switch(type){
		case TimerType.CountUp: //And how it finds the time it will be added towards the time it was saved to start of with
			currentTime = TimerLengthInSeconds + time;
			Minutes = (int)((time + TimerLengthInSeconds)/60);
			break;
			
		case TimerType.CountDown: //And how the time is subtracted towards the time it was saved to start off with, no time is allowed to
		    //go to minus numbers, but rounded all the way to 00 seconds at the lowest.
			currentTime = TimerLengthInSeconds - time;
			// Example: 125 seconds left gives 2 minutes.
			Minutes = (int)currentTime/60;
			// TimerOff clears TimerActive, so the method is invoked once per run.
			if(currentTime <= 0){
				TimerOff();
				currentTime = 0; //Round this count to the whole number 0
			}
			break;}
		
		// Checked every frame, so once shown the timer stays shown until StopTimer or BeginTimer
		// hides it.
		if(EmergencyTimer &&currentTime <emergencyTime) //If time goes left first below 10 seconds for example, officially show the timer
			SetRenderer(true);
		
		
		TimeSpan TimerSpan = TimeSpan.FromSeconds(currentTime); //Below are how the actual time will be print onto the device in the right format
		float tenths = 0;
		
		
		switch(display){
			
		case DisplayType.Seconds:
			displayTime = String.Format("{0:00}",currentTime);
			break;
		case DisplayType.Tenths:
			displayTime = String.Format("{0:00.0}",currentTime);
			break;
		case DisplayType.Hundreths:
			displayTime = String.Format("{0:00.00}",currentTime);
			break;
		case DisplayType.MinutesWithSeconds:
			// Changes currentTime itself, which other scripts reading it will see as seconds
			// within the minute.
			currentTime %= 60;
			// Example: 125.4 seconds shows "2.05".
			displayTime = String.Format("{0}.{1:00}",Minutes, currentTime);
			break;
		case DisplayType.MinutesWithTenths:
			tenths =  Mathf.Floor( (TimerSpan.Milliseconds/ 100)) ;
			displayTime = String.Format("{0:D1}:{1:D2}.{2:0}", TimerSpan.Minutes,TimerSpan.Seconds,tenths);
			break;
		case DisplayType.MinutesWithHundreths:
			// Floor here truncates, unlike the rounding in DisplayProperTime, so both can differ
			// by one.
			var hundreths =  Mathf.Floor( (TimerSpan.Milliseconds/ 10)) ;
			displayTime = String.Format("{0:D1}:{1:D2}.{2:00}", TimerSpan.Minutes,TimerSpan.Seconds,hundreths);
			break;}
		
		if(!DisplayOnChildren)
			TextDisplay.Text = displayTime;
		else{ //oversame as a few ago, way of finding the minutes, seconds and tenths seperatedly to show that it can be done, useful on emergencytimers
             //and such
			TextDisplayMin.Text = string.Format("{0:D1}",TimerSpan.Minutes);
			TextDisplaySec.Text = string.Format("{0:D2}",TimerSpan.Seconds);
			// tenths is only set in the MinutesWithTenths case; other display types show 0 on the
			// tenths child.
			TextDisplayTenths.Text = string.Format("{0:0}",tenths);}}

    public void StopTimer (){ //Stop and start the timer as selected, begintimer is the compromise between fixed timers to start after a
        //certain amount/start of the level and another timer
		TimerActive = false;
		if(EmergencyTimer==true) SetRenderer(false);}
    //Added for flexibility sake

	
	public void TimerOff(){ //When turned off, kill the timer and invoke the script that is supposed to create the effect you wanted
		TimerActive = false;
		// Invoke runs UserMethod after Delay seconds; it is skipped when no target object is set.
		if(ScriptWithMethodToInvoke != null)
			Invoke("UserMethod", Delay);}

	
	public void FadeIn (float time) //Make a fadeIn effect of the timer either on its own or all the children as specfied by using
	//iTween integration in the script, so make sure iTween is integrated in the project
	{
		if (!DisplayOnChildren){ //Make the renderer you are dealing with invisible and fade it in
			//until full alpha which is 1
            Color color = renderer.material.color;
            color.a = 0;
            renderer.material.color = color;
            // Alpha is set to zero first so the fade always starts from invisible.
            iTween.FadeTo(gameObject, 1, time);}
		
		else{ //Or the childs of it
			// Only direct children are faded, and each needs a renderer.
			foreach (Transform child in transform){
				Color childColor = child.renderer.material.color;
				childColor.a = 0;
				child.renderer.material.color = childColor;
				iTween.FadeTo(child.gameObject, 1, time);}}}
	
	
	public void UserMethod (){
		//To invoke a method on another script
		ScriptWithMethodToInvoke.SendMessage(MethodToInvoke);}}
