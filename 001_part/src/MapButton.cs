/*
 * Draws an invisible GUI button over a 3D map marker once a saved PlayerPrefs flag equal to 1
 * unlocks it. Pressing it publishes the marker's level, name, prefs key and position through
 * static fields that other scripts read. Start also marks the button active when its ID matches
 * the saved map button.
 */
using UnityEngine;

public class MapButton : MonoBehaviour 
{
	public Transform buttonObject;
	public Vector2 size = new Vector2(100,100);
	public string buttonName;
	public string levelToLoad;
	public string prefsLevel;
	public int mapButtonID;
	public bool isOn;
	public bool isActive;
	public Transform labelObject;
	public GUIStyle customBarBG;
	
	private Vector3 screenPos;
	
	public static string currentLevel;
	public static string currentPrefsLevel;
	public static Vector3 currentMapPosition;
	public static string currentLevelName;
	
	public void Start()
	{
		screenPos = Camera.main.WorldToScreenPoint(buttonObject.position);
		
		if (PlayerPrefs.GetInt(prefsLevel) == 1)
		isOn = true;
		
		else
		isOn = false;
		
		if (isOn)
		{
			SetLevel();
			renderer.materials[1].SetTextureOffset("_MainTex", new Vector2(0,0.8f));
		}
		
		else
		renderer.materials[1].SetTextureOffset("_MainTex", new Vector2(0,0));
		
		if (mapButtonID == PlayerPrefs.GetInt("MapButton"))
		{
			currentMapPosition = buttonObject.position;
			isActive = true;
		}
		
		else
		isActive = false;
	}
		
	public void OnGUI()
	{
		if (isOn)
		{
			// GUI rects start at the top-left but WorldToScreenPoint starts at the bottom-left,
			// hence Screen.height minus y. The rect is centred on the marker.
			if(GUI.Button (new Rect (screenPos.x - (size.x /2),Screen.height - screenPos.y - (size.y /2), size.x, size.y), "", customBarBG)) 
			{
				SetLevel();
			}
		}
	}
	
	public void SetLevel()
	{
		currentLevel = levelToLoad; 
		currentLevelName = buttonName;
		currentPrefsLevel = prefsLevel;
		TextMesh labelMesh = labelObject.GetComponent(typeof(TextMesh)) as TextMesh;
		labelMesh.text = string.Empty + buttonName; 
		currentMapPosition = buttonObject.position;
	}
}
