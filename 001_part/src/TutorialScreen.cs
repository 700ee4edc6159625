/*
 * Slides ScreenController along x toward one of six page positions chosen by the static
 * ScreenPosition, which Awake resets to page 0.
 */
using UnityEngine;

public class TutorialScreen : MonoBehaviour
{
	public Transform ScreenController;
	static public int ScreenPosition;
	
	private float NewPositionX;
	
	public void Awake ()
	{
		ScreenPosition = 0;
	}
	
	public void Update ()
	{
		// Pages 0 to 5 map to x = -200 + 200 × page, and any other value keeps the previous
		// target.
		if(ScreenPosition == 0)
			NewPositionX = -200;
		
		else if(ScreenPosition == 1)
			NewPositionX = 0;
		
		else if(ScreenPosition == 2)
			NewPositionX = 200;
		
		else if(ScreenPosition == 3)
			NewPositionX = 400;
		
		else if(ScreenPosition == 4)
			NewPositionX = 600;
		
		else if(ScreenPosition == 5)
			NewPositionX = 800;
		
		Vector3 position = ScreenController.position;
		// Each frame moves a share of the remaining gap, for example about 8 percent at 60 fps, so
		// the slide slows as it nears the target.
		position.x = Mathf.Lerp(ScreenController.position.x, NewPositionX, Time.deltaTime*5);
		ScreenController.position = position;
		
	}
}
