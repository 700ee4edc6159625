/*
 * Draws a "Submit Score" button at pos with size, and loads the LevelSelect scene when it is
 * clicked.
 */
using UnityEngine;
using System;

[Serializable]
public class LevelEnd_Submit : MonoBehaviour {
	public Vector2 pos;
	public Vector2 size;
	public GUIStyle customBarBG;
	
	private bool gamePaused;
	
	public LevelEnd_Submit ()
	{
		pos = new Vector2(20,40);
		size = new Vector2(60,20);	}
	
	public virtual void OnGUI ()
	{
		if (GUI.Button (new Rect (pos.x, pos.y, size.x, size.y), "Submit Score"))
			Application.LoadLevel ("LevelSelect");
	}
}
