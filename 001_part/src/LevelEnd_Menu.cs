/*
 * Draws one IMGUI button at pos with the given size, labelled buttonName and styled by
 * customBarBG, that loads levelToLoad when clicked.
 */
using UnityEngine;

public class LevelEnd_Menu : MonoBehaviour {
	
	public Vector2 pos = new Vector2(20,40);
	public Vector2 size = new Vector2(60,20);
	public string buttonName;
	public string levelToLoad;
	public GUIStyle customBarBG;
	
	
	
    public  void OnGUI () 
	{
       
       if (GUI.Button (new Rect(pos.x,pos.y,size.x,size.y), buttonName, customBarBG))
           Application.LoadLevel (levelToLoad);
		
       }

}
