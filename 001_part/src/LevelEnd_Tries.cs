/*
 * Shows the total attempts count in its GUIText, then resets that count to 1.
 */
using UnityEngine;
using System;


[Serializable]
public class LevelEnd_Tries : MonoBehaviour
{
	public LevelEnd_Tries ()
	{
	}
	
	public virtual void Start ()
	{
		guiText.text = "Total Attempts : " + StartGame.PlayerTotalTries;
		StartGame.PlayerTotalTries = 1;
	}
}
