/*
 * Draws an IMGUI button labelled Map at pos with the given size that loads the LevelSelect scene
 * when clicked.
 */
using UnityEngine;

public class LevelEnd_Next : MonoBehaviour {
 
	public Vector2 pos = new Vector2(20,40);
	public Vector2 size = new Vector2(60,20);
	public GUIStyle customBarBG;
	
	private bool gamePaused;



    public  void OnGUI () 
	{
       
       if (GUI.Button (new Rect(pos.x,pos.y,size.x,size.y), "Map"))
           Application.LoadLevel ("LevelSelect");
		
		
       }

}
