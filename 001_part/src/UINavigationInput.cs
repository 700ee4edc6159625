/*
 * Drives UIButtons from code by sending each one a reset pointer with a move, move-off or tap
 * event, which stand for highlight, unhighlight and press.
 */
using UnityEngine;

public class UINavigationInput : MonoBehaviour
{
	public POINTER_INFO ptr;
	
	public UIButton InnerUI;
	public UIButton OutterUI;
	
	
	public void Start()
	{
		ptr = new POINTER_INFO();
	}
	
	public void Update () 
	{
	
	}
	
	public void Activate_Button(UIButton btn)
	{
		ptr.Reset(0);
		ptr.evt = POINTER_INFO.INPUT_EVENT.MOVE;
		btn.OnInput(ref ptr);
		
	}
	
	public void Deactivate_Button(UIButton btn)
	{
		ptr.Reset(0);
		ptr.evt = POINTER_INFO.INPUT_EVENT.MOVE_OFF;
		btn.OnInput(ref ptr);
	}
	
	public void press_Button(UIButton btn)
	{
		ptr.Reset(0);
		ptr.evt = POINTER_INFO.INPUT_EVENT.TAP;
		btn.OnInput(ref ptr);
	}
}
