/*
 * Adds the current level's points to the running total, then shows that total in its GUIText.
 */
using UnityEngine;
using System;

[Serializable]
public class cw : MonoBehaviour {
	public cw ()
	{
	}
	
	public virtual void Start ()
	{
		StartGame.PlayerTotalPoints = StartGame.PlayerTotalPoints + PlayerControl.CurrentLevelPoints;
		guiText.text = "Total Score : " + StartGame.PlayerTotalPoints;
	}
}
