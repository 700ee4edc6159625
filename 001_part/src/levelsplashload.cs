/*
 * Shows a loading splash while the queued scene loads in the background, holding it back from
 * activating until the player continues. Once loading reaches 0.9, some named destinations
 * continue at once. Others show a Continue button and play one of three randomly chosen
 * animations. Losing application focus pauses time and audio.
 */
using UnityEngine;
using System.Collections;

public class levelsplashload : MonoBehaviour
{
	public GameObject ContinueButton;

	public GameObject Loading;

	public Animation CrossingAnim;

	public GameObject Roboto;
	public GameObject Roboto3D;
	public string FileLocation = "http://www.studio.example/RobotoDB/Store/";
	public string SkateShopFile = "Roboto_Shop.xml";

	private int timeIncrement;

	private bool isActive = true;

	private int animrange;
	private bool IsLoaded;

	public AsyncOperation @async;

	/// <summary>
	/// Starts with Continue hidden and Loading shown; IsLoaded gates the Fire TV continue input.
	/// </summary>
	public virtual void Awake()
	{
		ContinueButton.SetActive(false);
		Loading.SetActive(true);
		IsLoaded = false;
	}

	public virtual void Start()
	{
		// animrange is 0, 1 or 2 and selects the animation played in PlayRobotoAnim.
		animrange = Random.Range(0,3);
		LevelLoad();
	}

	public virtual void Update()
	{
		// On Fire TV, Fire1 or Jump continues only after loading has finished and the button is
		// visible.
		if((DevicePrefs.OnFireTv && ContinueButton.activeSelf && IsLoaded)
				&& (Input.GetButton("Fire1")||Input.GetButton("Jump")))
			Continue();
	}

	public virtual void LevelLoad()
	{
		// When the intro flag is set and level 1-1 is next, the flag is cleared and the screen
		// orientation is locked to the device's landscape side.
		if( PlayerPrefs.GetInt("IntroVideo") > 0 && LevelLoadDoor.LevelToLoadName == "LEVEL 1-1")
		{
			PlayerPrefs.SetInt("IntroVideo",0);
			if(Input.deviceOrientation == DeviceOrientation.LandscapeRight && Screen.orientation != ScreenOrientation.LandscapeRight)
					Screen.orientation = ScreenOrientation.LandscapeRight;
			if(Input.deviceOrientation == DeviceOrientation.LandscapeLeft && Screen.orientation != ScreenOrientation.LandscapeLeft)
				Screen.orientation = ScreenOrientation.LandscapeLeft;
		}
		PlayerPrefs.SetInt("MusicStartTime", 0);
		System.GC.Collect();
		// The scene name comes from Globals, with LevelSelect_W0 as the default; with activation
		// off, Unity holds progress at 0.9 until Wait allows activation.
		@async = Application.LoadLevelAsync(Globals.GetString("QueuedScene","LevelSelect_W0"));
		@async.allowSceneActivation = false;
		StartCoroutine("UpdateProgress");
	}

	public virtual IEnumerator UpdateProgress()
	{
		while(@async.progress < 0.9f){
		yield return null;
		}

		// These destinations skip the Continue prompt and activate as soon as loading holds at
		// 0.9.
		if(LevelLoadDoor.LevelToLoadName == "TitleMenu" ||
			LevelLoadDoor.LevelToLoadName == "SKATE SHOP" ||
			LevelLoadDoor.LevelToLoadName == "SKATE PARK" ||
			LevelLoadDoor.LevelToLoadName == "MARS CITY" ||
			LevelLoadDoor.LevelToLoadName == "SPACE PORT" ||
			LevelLoadDoor.LevelToLoadName == "SHIP WRECKAGE")
		{
			ContinueButton.SetActive(false);
			Continue();
		}
		else
		{
			ContinueButton.SetActive(true);
			IsLoaded = true;
			PlayRobotoAnim();
		}
		Loading.SetActive(false);
	}

	public virtual void Wait()
	{

		// Lets the held async load activate the scene.
		@async.allowSceneActivation = true;
	}

	public virtual void PlayRobotoAnim()
	{
	Roboto.SetActive(true);
	switch (animrange)
	{
			case 0:
			 Roboto3D.animation.Play("skateRight");
			break;
			case 1:
			 Roboto3D.animation.Play("SkateHeadStand");
			break;
			case 2:
				 Roboto3D.animation.Play("SkateHoldTip");
				break;
			case 3:
				 Roboto3D.animation.Play("SkateHeadStand");
				break;
	}
	 Roboto.animation.Play("Spash");
	}

	public virtual void Continue()
	{
		print("Continue");
		StartCoroutine("Wait");
	}

	/// <summary>
	/// Sets the time scale to 0 and pauses audio while unfocused; both are restored when focus
	/// returns.
	/// </summary>
	public virtual void OnApplicationFocus(bool focusStatus) {
		if(!focusStatus)
		{
			Time.timeScale = 0;
			AudioListener.pause = true;
		}
		else
		{
			Time.timeScale = 1;
			AudioListener.pause =false;
		}
	}
}
