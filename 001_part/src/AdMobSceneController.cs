using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Ad screen shown between scenes; when the ad finishes or fails, it either moves on to the queued
/// scene or shows the error overlay.
/// </summary>
[Serializable]
public class AdMobSceneController : MonoBehaviour
{
	//-----------------------------------------------------
	//	NORMAL UI RELATED MEMBER VARIABLES
	//-----------------------------------------------------
	public GameObject	NetworkErrorContainer;		// the overlay that shows up with an error
	public SpriteText	Text_NetworkErrorMsg;		// the text to display in the overlay
	
	//-----------------------------------------------------
	//	NORMAL DEBUG RELATED MEMBER VARIABLEZ
	//-----------------------------------------------------
	[Header("Debug")]
	public bool			showDebug;					// are we showing debug?
	public SpriteText	Text_Debug;					// the text element that displays debug info
	
	//-----------------------------------------------------
	//	NORMAL NETWORK VARIABLES
	//-----------------------------------------------------
	private bool		connected		= true;
	
	public virtual void Awake () 
	{
		//	correct the current music volume
		AudioListener.volume = 1.0f * PlayerPrefs.GetFloat( "MusicVolume" );
		
		//	turn on/off debugging
		if( showDebug ){	Text_Debug.gameObject.SetActive( true );	}
		else{				Text_Debug.gameObject.SetActive( false );	}
	}

	public virtual IEnumerator Start () 
	{
		//-----------------------------------------------------
		//	DID THE CONNECTION FAIL
		//-----------------------------------------------------
		if ( AdMobController.DidPrepareFail( ) ) 
		{
			// A missing internet connection is not treated as an error: the player skips the ad
			// and goes straight to the next scene.
			AdMobController.ErrorType	failType	= AdMobController.GetFailureType( );
			if( failType == AdMobController.ErrorType.NoInternetConnection )
			{
				GoToNextScene( );
				yield break;
			}
			else
			{
				// Any other preparation failure stops here with the report in the overlay and no
				// retry.
				var failReport	= AdMobController.GetFailureReport( );
				NetworkError( failReport );
				yield break;
			}
		}
		
		//-----------------------------------------------------
		//	WE STARTED THE CONNECTION SUCCESSFULLY
		//	WAIT UP TO 5 SEC TO GET A CONFIRMATION
		//-----------------------------------------------------
		var startTime	= Time.time;
		// Polls once per frame for at most 5 seconds of game time; if the ad never becomes ready,
		// the timeout message below is shown.
		while( Time.time - startTime < 5.0f )
		{
			// Text_Debug is written even when it is hidden, so it must stay assigned whatever
			// showDebug is.
			Text_Debug.Text	= AdMobController.GetDebugText( );
		
			if( AdMobController.IsAdReady( ) )
			{
				// The ad calls back by name, so renaming AdMobCallback would silently break the
				// return path.
				AdMobController.ShowAd( gameObject, "AdMobCallback" );
				yield break;
			}
			else
			{
				yield return null;
			}
		}
		
		//-----------------------------------------------------
		//	RAN OUT OF TIME
		//-----------------------------------------------------
		NetworkError( "THERE WAS AN ERROR CONNECTING TO THE INTERNET.\nPLEASE VERIFY THAT YOU CAN CONNECT TO THE INTERNET" );
	}
		
		
	//-----------------------------------------------------
	//	NETWORK ERROR RELATED STUFF
	//-----------------------------------------------------
	public virtual void NetworkError( string msg )
	{
		NetworkErrorContainer.SetActive( true );
		Text_NetworkErrorMsg.Text	= msg;
	}
	
	public virtual void Exit( )
	{
		Application.Quit( );
	}
	
	//-----------------------------------------------------
	//	ADMOB CALLBACK
	//	CALLED FROM ADMOB AFTER THE AD HAS PLAYED
	//	DID THE AD PLAY SUCCESSFULLY?
	//-----------------------------------------------------
	public virtual void AdMobCallback( AdMobController.ErrorType error ) 
	{
		if( error == AdMobController.ErrorType.NoError )
		{
			GoToNextScene( );
		}
		else
		{
			NetworkError( ""+ error );
		}
	}
	
	
	public virtual void GoToNextScene( )
	{
		// The "_not_set_" default marks a missing key, which falls back to the first world's level
		// select.
		string	nextLevel	= Globals.GetString( "QueuedScene","_not_set_" );

		if( nextLevel == "_not_set_" )
		{
			Application.LoadLevel( "LevelSelect_W1" );
		}
		else if( nextLevel.Contains("LevelSelect_W") )
		{
			Application.LoadLevel( nextLevel );
		}
		else
		{
			Application.LoadLevel( "SKATE SHOP" );
		}
	}
}
