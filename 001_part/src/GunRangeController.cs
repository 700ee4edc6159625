using System;
using UnityEngine;

[Serializable]
public class GunRangeController : MonoBehaviour
{
	public SpriteText Display;
	
	public static int Points;
	
	public static int defaultGun;
	
	public void Awake  ()
	{
		Points = 0;
	
		// The player's gun is saved before gun 4 is forced for the range (the saved gun and the
		// player's, whichever Awake runs first). Start then tells the player to switch to it.
		defaultGun = PlayerPrefs.GetInt("CurrentGun");
		
		PlayerPrefs.SetInt("CurrentGun", 4);
		PlayerControl.CurrentGun = 4;
	}
	
	public void Start  ()
	{
		LevelManager.player.SendMessage("ChangeGun");
	}
	
	public void Update  ()
	{
		Display.Text = String.Empty + Points;
	}
}
