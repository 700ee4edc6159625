/*
 * Debug overlay showing the system language, the selected language and the current culture in
 * three stacked 20-pixel boxes at x 300.
 */
using UnityEngine;


[System.Serializable]
public class LanguageCurrent : MonoBehaviour
{
	public void OnGUI(){
		
		GUI.Box(new Rect(300, 0, 100, 20), string.Empty + Application.systemLanguage);
		GUI.Box(new Rect(300, 20, 100, 20), string.Empty + Language.useLang);
		GUI.Box(new Rect(300, 40, 100, 20), string.Empty + Language.currentCulture);
		
	}
	
}
