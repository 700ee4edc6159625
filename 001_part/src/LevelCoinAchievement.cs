/*
 * Picks the medal material from the level's stored value: 2 bronze, 3 silver, 4 gold; any other
 * value, including a missing key read as 0, keeps the current material.
 */
using UnityEngine;


[System.Serializable]
public class LevelCoinAchievement : MonoBehaviour
{
	public string Level;
	public Material BronzeMaterial;
	public Material SilverMaterial;
	public Material GoldMaterial;

public void Awake(){
		if (PlayerPrefs.GetInt(Level) == 2)
			gameObject.renderer.material = BronzeMaterial;
		if (PlayerPrefs.GetInt(Level) == 3)
			gameObject.renderer.material = SilverMaterial;
		if (PlayerPrefs.GetInt(Level) == 4)
			gameObject.renderer.material = GoldMaterial; 
	}

}
