/*
 * Shows a one-time tutorial pop-up when something enters this trigger. Awake can play a movie,
 * picks localized title and description strings by TutorialNumber, and narrows or blanks the text
 * for some languages. OnTriggerEnter passes the text and material to the level or level-select
 * manager, notifies RunTimeScripts and clears the saved flag. The saved value Tutorial plus the
 * number acts as the switch: any value above zero lets the pop-up fire, and firing stores 0, so it
 * stays off in later sessions too.
 */
using UnityEngine;

public class TutorialPopUp : MonoBehaviour
{
	public GameObject PauseButton;
	public GameObject TutorialScreen;
	public GameObject TutorialBG;
	public GameObject TutorialBGTop;
	public GameObject TutorialBGBottom;
	public SpriteText TitleText;
	public SpriteText DescriptionText1;
	public SpriteText DescriptionText2;
	public Material TutorialMaterial;
	public Texture2D fadeOutTexture;
	public GUIStyle customResume;
	public GUIStyle customActive;
	
	public string Title;
	public string Description1;
	public string Description2;
	public bool PlayVideo;
	public string VideoName;
	public int TutorialNumber;
	
	private bool gamePaused;
	private GUITexture JoystickOverlay;
	private float ScreenWidth;
	private float ScreenHeight;
	private float ButtonSize;
	
	private GameObject BackButton;
	private GameObject WorldNextButton;
	private GameObject WorldPreviousButton;
	
	private GameObject RunTimeScripts;
	private bool ButtonActive = true;
	private bool KeyPressed;
	
	
	public void Awake () 
	{
		RunTimeScripts = GameObject.Find("RunTimeScripts");
		
		// The movie plays only when the flag is exactly 1. Before it plays, a landscape screen
		// orientation is set to match the device's landscape side.
		if(PlayVideo && PlayerPrefs.GetInt("Tutorial"+ TutorialNumber) == 1)
		{
			if(Input.deviceOrientation == DeviceOrientation.LandscapeLeft)
			{
				if(Screen.orientation != ScreenOrientation.LandscapeLeft)
					Screen.orientation = ScreenOrientation.LandscapeLeft;
			}
			
			if(Input.deviceOrientation == DeviceOrientation.LandscapeRight)
			{
				if(Screen.orientation != ScreenOrientation.LandscapeRight)
					Screen.orientation = ScreenOrientation.LandscapeRight;
			}
			
			// A missing PlayVideos key counts as videos on.
			if(!PlayerPrefs.HasKey("PlayVideos") || PlayerPrefs.GetInt("PlayVideos") == 1)
				iPhoneUtils.PlayMovie (VideoName,Color.black, iPhoneMovieControlMode.Hidden); 
		}
		
		// Numbers other than 1 to 5 keep the strings set on the component.
		if(TutorialNumber == 1)
		{
			Title = Language.Get("HOWTOPLAY");
			Description1 = Language.Get("THUMSTICKMOVE");
			Description2 = Language.Get("BUTTONJUMPSHOOT");
		}
		
		if(TutorialNumber == 2)
		{
			Title = Language.Get("WALLJUMP");
			Description1 = Language.Get("JUMPONWALLS");
			Description2 = Language.Get("TOSKATEUP");
		}
		
		if(TutorialNumber == 3)
		{
			Title = Language.Get("HOVERPLAY");
			Description1 = Language.Get("HOLDDOWNJUMP");
			Description2 = Language.Get("HOVERSHORTTIME");
		}
		
		if(TutorialNumber == 4)
		{
			Title = Language.Get("LEVELSELECT");
			Description1 = Language.Get("FINISHLEVEL");
			Description2 = Language.Get("UNLOCKTHENEXT");
		}
		
		if(TutorialNumber == 5)
		{
			Title = Language.Get("ENERGYSHIELD");
			Description1 = Language.Get("HOLDDOWNGREEN");
			Description2 = Language.Get("TOSHIELD");
		}
		
		// Any language other than English narrows both description texts to 85 percent width, so
		// an x scale of 1 becomes 0.85.
		if(Language.useLang != LanguageCode.EN)
		{
			Vector3 scale1 = DescriptionText1.transform.localScale;
			scale1.x *= 0.85f;
			DescriptionText1.transform.localScale = scale1;
			Vector3 scale2 = DescriptionText2.transform.localScale;
			scale2.x *= 0.85f;
			DescriptionText2.transform.localScale = scale2;
		}
		
		// For these four languages, all three strings are emptied before they are passed on.
		if (Language.useLang == LanguageCode.PB || Language.useLang == LanguageCode.RU ||
		    Language.useLang == LanguageCode.THAI || Language.useLang == LanguageCode.TR)
		{
			Title = string.Empty;
			Description1 = string.Empty;
			Description2 = string.Empty;
		}
	}
	
	public void Start () 
	{
		ScreenWidth = Screen.width;
		ScreenHeight = Screen.height;
		ButtonSize = ScreenWidth*0.15f;
		
		// Buttons are looked up only on the level select screen, and the two world buttons stay
		// null when absent.
		if(LevelManager.LevelSelectScreen)
		{
			BackButton = GameObject.Find("Button_Back");

			
			if(GameObject.Find("GUI_WorldNext") != null)
				WorldNextButton = GameObject.Find("GUI_WorldNext");
			
			if(GameObject.Find("GUI_WorldPrevious") != null)
				WorldPreviousButton = GameObject.Find("GUI_WorldPrevious");
		}
	}
	
	/// <summary>
	/// This takes no collider argument, so any collider entering the trigger fires it.
	/// </summary>
	public void OnTriggerEnter()
	{
		if(PlayerPrefs.GetInt("Tutorial"+ TutorialNumber) > 0)
		{
			if(LevelManager.LevelSelectScreen)
				LevelSelectController.Manager.TutorialPopUp(Title, Description1, Description2, TutorialMaterial); // called on triggered event
			
			else
				LevelController.Manager.TutorialPopUp(Title, Description1, Description2, TutorialMaterial); // called on triggered event
			
			// RunTimeScripts must exist, since Awake stores whatever Find returns.
			// DontRequireReceiver only allows that object to have no TutorialPopUp handler.
			RunTimeScripts.SendMessage("TutorialPopUp", this.gameObject, SendMessageOptions.DontRequireReceiver);
			PlayerPrefs.SetInt("Tutorial"+ TutorialNumber, 0);
		}
	}
}
