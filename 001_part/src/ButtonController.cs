using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Moves menu focus with the Xperia Play keypad or the Fire TV remote, and triggers buttons by
/// message.
/// </summary>
[Serializable]
public class ButtonController : MonoBehaviour 
{
	/// <summary>
	/// Direction is multiplied into the axis value, so it sets which way a press moves the focus.
	/// </summary>
	public int	Direction	= -1;
	public AudioClip ButtonSound;
	public GameObject[] Button;
	public GameObject[] ButtonHighlight;
	
	private int KeyPadVisible;
	private int focus;
	private float dpadValue;
	private bool HighlightActive = true;
	private int modifier = 1;
	private bool DefaultHighlightOn;
	private float nextFire;
	
	public virtual void Start()
	{
		KeyPadVisible		= PlayerPrefs.GetInt( "KeyPadVisible" );
		focus				= 0;
		DefaultHighlightOn	= false;
		nextFire			= Time.time;
	}

	public virtual void Update( )
	{		
		//	is not keypad
		if( !DevicePrefs.XperiaPlayKeypad )
		{
			DefaultHighlightOn	= false;
		}
		else
		{		
			//------------------------------------------------
			//	don't check for input if the keypad is not visible ( not on level select )
			//------------------------------------------------
			if( !Button[0].active )
			{
				return;
			}
			
			//------------------------------------------------
			//	make sure we have selected a button
			//------------------------------------------------
			if( !DefaultHighlightOn )
			{
				MakeHighlightVisible( );
			}
			
			//------------------------------------------------
			//	ONLY TWO BUTTONS IN TITLE MENU
			//------------------------------------------------
			if( !Button[1].active )
			{
				modifier	= 2;
			}
			else
			{
				modifier	= 1;
			}
			
			//------------------------------------------------
			//	get input
			//------------------------------------------------
			if( DevicePrefs.OnFireTv )
			{
				dpadValue	= Input.GetAxis( "FireTVDpadHorizontal" ) * Direction;
			}
			else
			{
				dpadValue	= Input.GetAxis( "Horizontal" ) * Direction;
			}
			
			//	is there input?
			//	is nextFire Lower?
			if( Mathf.Abs( dpadValue ) < 0.1f || Time.time <= nextFire )
			{}
			else
			{
				//	set timer
				nextFire	= Time.time+ 0.25f;
				
				//	play sound
				audio.PlayOneShot(ButtonSound)	;
				
				//	update highlight
				focus		= ( int )( focus + Mathf.Sign( dpadValue ) );
				
				//	wrap AROUND
				if( focus > ButtonHighlight.Length - ( modifier ) ){	focus	= 0;									}
				if( focus < 0 ){										focus	= ButtonHighlight.Length - ( modifier );}
				
				//	update highlight
				for( int i = 0 ; i < ButtonHighlight.Length ; i++ )
				{
					ButtonHighlight[i].renderer.enabled	= false;
				}
				
				ButtonHighlight[focus].renderer.enabled	= true;
			}
		
			//	make sure the buttons work with the keypad
			if( Input.GetButtonUp( "Jump" ) )
			{
				// Button and ButtonHighlight are indexed by the same focus value, so they need
				// matching order and length.
				Button[focus].SendMessage( "KeyPadEntry" );
			}
			
			// The title menu also accepts Return as confirm.
			if( Application.loadedLevelName == "TitleMenu" && Input.GetKeyUp(KeyCode.Return ))
			{
				Button[focus].SendMessage( "KeyPadEntry" );
			}
		}
	}
	
	public virtual void MakeHighlightVisible()
	{
		ButtonHighlight[focus].renderer.enabled = true;
		DefaultHighlightOn	= true;
	}
	
	/// <summary>
	/// Nothing in this class starts this coroutine.
	/// </summary>
	public virtual IEnumerator ResetHighlight()
	{
		yield return new WaitForSeconds(0.2f);
		HighlightActive = true;
	}
}
