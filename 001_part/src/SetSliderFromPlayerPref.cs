/*
 * Reads a progress value and its cap from PlayerPrefs and shows them either as two slider
 * fractions or as "value/cap" text. The values are refreshed on Awake and again each time the
 * component is enabled.
 */
using UnityEngine;

[System.Serializable]
public class SetSliderFromPlayerPref : MonoBehaviour
{
	public string playerPrefValKey;
	public string playerPrefCapKey;
	public UISlider sliderThisLevel;
	public UISlider sliderNextLevel;
	public int increment = 10;
	public bool isTextNotSlider;
	public SpriteText spriteText;

	private int val;
	private int nextVal;
	private int cap;
	
	
	public void Awake()
	{
		UpdateValues();
	}

	public void OnEnable()
	{
		UpdateValues();
	}
	
	void UpdateSliders()
	{
		if(!isTextNotSlider)
		{
			// With val 30, cap 100 and increment 10, this slider shows 0.3 and the next-level
			// slider shows 0.4.
			sliderThisLevel.Value = (float)val / cap;
			sliderNextLevel.Value = (float)nextVal / cap;
		}
		else
		{
			spriteText.Text = val + "/" + cap;
		}
	}
	
	public void UpdateValues()
	{
		// PlayerPrefs.GetInt returns 0 for a missing key, so absent keys read as zero.
		val = PlayerPrefs.GetInt(playerPrefValKey);
		nextVal = val + increment;
		cap = PlayerPrefs.GetInt(playerPrefCapKey);
			
		UpdateSliders();
	}

}
