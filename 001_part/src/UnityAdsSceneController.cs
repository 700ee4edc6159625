/*
 * Checks the network when the scene starts. If the check passes, it waits one second and loads the
 * queued level-select scene or the shop; if not, it shows an error panel.
 */
using UnityEngine;
using System.Collections;

public class UnityAdsSceneController : MonoBehaviour
{
	public GameObject NetworkErrorContainer;
	public SpriteText Text_NetworkErrorMsg;
	
	private bool connected = true;
	
	public void Awake ()
	{
		// A missing MusicVolume key reads as 0, which mutes all audio.
		AudioListener.volume = 1 * PlayerPrefs.GetFloat("MusicVolume");
	}
	
	public IEnumerator Start () 
	{
		yield return StartCoroutine("TestConnection");
		
		if (connected)
		{
			yield return new WaitForSeconds (1);
			
			print ("AD!");
			GoToNextScene();
		}
	}
	
	/// <summary>
	/// Fails at once when the device reports no reachability. Otherwise it polls a ping once per
	/// frame, and if the ping finishes within 2 seconds, connected stays true.
	/// </summary>
	public IEnumerator TestConnection()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			connected = false;
			NetworkError("ROBOTO REQUIRES AN INTERNET CONNECTION TO PLAY.\nPLEASE CONNECT TO A NETWORK VIA WIFI OR YOUR MOBILE DATA PROVIDER");
			yield break;
		}
		
		Ping ping = new Ping ("8.8.8.8");
		float pingStartTime = Time.time;
		
		while (Time.time - pingStartTime < 2)
		{
			if (ping.isDone)
				yield break;
			
			yield return null;
		}
		
		connected = false;
		NetworkError("THERE WAS AN ERROR CONNECTING TO THE SERVER.\nPLEASE VERIFY THAT YOU CAN CONNECT TO THE INTERNET");
		yield break;
	}
	
	public void NetworkError(string msg)
	{
		NetworkErrorContainer.SetActive(true);
		Text_NetworkErrorMsg.Text = msg;
	}
	
	public void Exit ()
	{
		print ("QUIT GAME");
		Application.Quit();
		
	}
	
	public void GoToNextScene()
	{
		// Only queued names containing LevelSelect_W are loaded; an unset name or any other name
		// loads the shop.
		string QueuedScene = Globals.GetString("QueuedScene", "_not_set_");
		
		if(QueuedScene == "_not_set_")
			Application.LoadLevel("SKATE SHOP");
		
		else if(QueuedScene.Contains("LevelSelect_W"))
			Application.LoadLevel(QueuedScene);

		else
			Application.LoadLevel("SKATE SHOP");
	}
}
