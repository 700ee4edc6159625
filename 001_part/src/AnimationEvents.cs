/*
 * Receives animation events: toggles the renderer, publishes shared GUI on/off flags with an ID,
 * and plays title or wipe animations before loading a stored level.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class AnimationEvents : MonoBehaviour 
{
	[NonSerialized]	public static bool		guiOn;
	[NonSerialized]	public static int		guiID;
	/// <summary>
	/// Static, so a WipeOn on any instance sets the level that every instance's LoadLevel uses.
	/// </summary>
	[NonSerialized]	private static string	levelToLoad;

	
	public virtual void Awake()
	{
		renderer.enabled	= true;
		AnimationEvents.guiOn		= false;
	}

	public virtual IEnumerator Start()
	{  	
		// Half a second passes before the default animation plays.
		yield return new WaitForSeconds( 0.5f );
		animation.Play();		
	}
	
	public virtual void EnableRenderer( )
	{
		renderer.enabled = true;
	}
	
	public virtual void DisableRenderer( )
	{
		renderer.enabled = false;
	}

	public virtual void guiOnEvent(int ID) 
	{
		AnimationEvents.guiOn	= true;
		AnimationEvents.guiID	= ID;
	}
	
	public virtual void guiOffEvent(int ID) 
	{
        AnimationEvents.guiOn	= false;
		AnimationEvents.guiID	= ID;
	}
	
	public virtual void WipeOn(string levelName, string animationName)
	{
		levelToLoad	= levelName;
		animation.Play(animationName);
	}
	
	/// <summary>
	/// Loads whatever level the last WipeOn stored.
	/// </summary>
	public virtual void LoadLevel()
	{
		Application.LoadLevel( levelToLoad );
	}
	
	public virtual void TitleAnimation1( )
	{		
		animation.Play("TitleAnimIntro");		
	}

	public virtual void TitleAnimation2( )
	{
		animation.CrossFade("TitleAnim",1.0f);		
	}
}
