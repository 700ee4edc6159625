/*
 * Grants a one-time coin reward: the PrefFile preference starts at 1, GetIncentive adds
 * IncentiveAmount to PlayerCoins and sets it to 0, and a stored 0 hides the object on every later
 * Start.
 */
using UnityEngine;


[System.Serializable]
public class IncentifiedButton : MonoBehaviour
{
	public int IncentiveAmount;
	
	public string PrefFile;
	
	public void Start(){
		
		if (!PlayerPrefs.HasKey(PrefFile))
			PlayerPrefs.SetInt(PrefFile, 1);
		
		print (PrefFile + " " + PlayerPrefs.GetInt(PrefFile));
		
		if (PlayerPrefs.GetInt(PrefFile) == 0)
			gameObject.SetActive(false);
	}
	
	public void GetIncentive(){
		
		int PlayerCoins = PlayerPrefs.GetInt("PlayerCoins") + IncentiveAmount;
						
		PlayerPrefs.SetInt("PlayerCoins", PlayerCoins);
		
		PlayerPrefs.SetInt(PrefFile, 0);
		
		gameObject.SetActive(false);
		
		
	}
	
}
