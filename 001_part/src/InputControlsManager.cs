/*
 * Shows or hides the on-screen controls and picks joystick or d-pad from PlayerPrefs each time the
 * object is enabled; ImageButton's control toggle writes the JoystickControls value used here.
 */
using UnityEngine;


[System.Serializable]
public class InputControlsManager : MonoBehaviour
{
	
	public GameObject Joystick;
	public GameObject DPadLeft;
	public GameObject DPadRight;
	public GameObject ActionButton;
	public GameObject JumpButton;
	
	private int controlsVisible;
	private int useJoystickControls;
	
	private void  OnEnable (){
		SetInputControls();
	}
	
	/// <summary>
	/// Only the movement input is swapped; the action and jump buttons stay as they are.
	/// </summary>
	private void  ActivateJoystick (){
		Joystick.SetActive(true);
		DPadLeft.SetActive(false);
		DPadRight.SetActive(false);
		
	}
	
	private void  ActivateDPad (){
		Joystick.SetActive(false);
		DPadLeft.SetActive(true);
        DPadRight.SetActive(true);		
		
	}
	
	private void  ActivateRenderers ( bool val ){
		
		RecursiveSetRenderer(Joystick, val);
				RecursiveSetRenderer(DPadLeft, val);
						RecursiveSetRenderer(DPadRight, val);
								RecursiveSetRenderer(ActionButton, val);
										RecursiveSetRenderer(JumpButton, val);
		
	}
	
	/// <summary>
	/// Handles children first and then the object itself, switching only renderers, so the control
	/// objects stay active while hidden.
	/// </summary>
	private void  RecursiveSetRenderer ( GameObject obj ,   bool val ){
		
	   foreach (Transform child in obj.transform)
       {
           RecursiveSetRenderer(child.gameObject, val);
       }  
		
		if (obj.renderer)
			obj.renderer.enabled = val;
		
	}
	
	public void SetInputControls (){
		
		controlsVisible = PlayerPrefs.GetInt("ControlsVisible");
		useJoystickControls = PlayerPrefs.GetInt("JoystickControls");
		
		// Only a stored 1 shows the controls, so a missing ControlsVisible key reads as 0 and
		// hides them; in the same way, only 1 selects the joystick.
		if (controlsVisible == 1)
			ActivateRenderers(true);
		else
			ActivateRenderers(false);
		
		if (useJoystickControls == 1)
			ActivateJoystick();
		else
			ActivateDPad();
		
		
	}
	
	
}
