/*
 * Fills the pop-up's three text fields and sets this object's material to the tutorial image each
 * time Activate is called.
 */
using UnityEngine;

public class TutorialPopUpScreen : MonoBehaviour
{
	public SpriteText TitleText;
	public SpriteText DescriptionText1;
	public SpriteText DescriptionText2;
	public GameObject TutorialBG;
	public GameObject TutorialBGTop;
	public GameObject TutorialBGBottom;
	
	public void Awake ()
	{
	}
	
	public void Activate (string title, string dscrptn1, string dscrptn2, Material image)
	{
		TitleText.Text = title;
		DescriptionText1.Text = dscrptn1;
		DescriptionText2.Text = dscrptn2;
		renderer.material = image;
	}
}
