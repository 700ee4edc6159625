/*
 * Moves an on-screen joystick knob from keyboard or gamepad axes, or by pointer dragging. Axis
 * input fakes a press on the UIButton and offsets the knob from the background centre. Releasing
 * the axes fakes a release and recentres the knob. While the button is ACTIVE the knob follows the
 * pointer, clamped to JoystickThresh; otherwise it rests on the background. GetJoystickValue turns
 * the knob's x offset into a horizontal value.
 */
using UnityEngine;

public class NewJoystick : MonoBehaviour 
{
		public UIButton Joystick;
		public Transform JoystickBG;
		public Camera GUICam;
		public float joystickXPosMod = 0.5f;
		public float joystickYPosMod = 0.5f;
		public float JoystickThresh = 5f;
		private bool joyActive;
		
		private POINTER_INFO ptr;
		private bool axisPressed;
		
		public void Start()
		{
			ptr = new POINTER_INFO();
		}
		
		public void Update ()
		{
			GetButtonState();
			
			var horiz = Input.GetAxisRaw("Horizontal");
			var vert = Input.GetAxisRaw("Vertical");
			
			// Fake touch behaviour //
			if (horiz != 0 || vert != 0)
			{
				ptr.Reset(0);
				ptr.evt = POINTER_INFO.INPUT_EVENT.PRESS;
				axisPressed = true;
				Joystick.OnInput(ref ptr);
				
				Vector3 joyPos = JoystickBG.renderer.bounds.center;
				// horiz is negated, so a positive horiz moves the knob toward lower x.
				joyPos.x += -horiz*JoystickBG.renderer.bounds.extents.x*joystickXPosMod;
				joyPos.y += vert*JoystickBG.renderer.bounds.extents.y*joystickYPosMod;
				joyPos.z += 1;
				Joystick.transform.position = joyPos;
			}
			
			// Joystick let go //
			else if (axisPressed)
			{
				ptr.Reset(0);
				ptr.evt = POINTER_INFO.INPUT_EVENT.RELEASE;
				axisPressed = false;
				Joystick.OnInput(ref ptr);
				
				Joystick.transform.position = JoystickBG.renderer.bounds.center;
				Vector3 releasePos = Joystick.transform.position;
				releasePos.z = releasePos.z + 1;
				Joystick.transform.position = releasePos;
			}
			
			// Joystick actively held
			
			else if (joyActive)
			{
				Vector3 mousePos = Input.mousePosition;
				Vector3 position = GUICam.ScreenToWorldPoint(mousePos);
				position.z = JoystickBG.position.z;
				Vector3 move = position - JoystickBG.position;
				// Longer offsets are cut back to JoystickThresh, so a 12-unit drag with threshold
				// 5 ends 5 units out.
				if (!(move.magnitude <= JoystickThresh)) 
				move = move.normalized * JoystickThresh;
				
				Joystick.transform.position = JoystickBG.position + move;
				Vector3 heldPos = Joystick.transform.position;
				heldPos.z = heldPos.z + 1;
				Joystick.transform.position = heldPos;
			}
			
			// Joystick idle
			
			else
			{
				Joystick.transform.position = JoystickBG.position;
				Vector3 idlePos = Joystick.transform.position;
				idlePos.z = idlePos.z + 1;
				Joystick.transform.position = idlePos;
			}
		}
			
		public float GetJoystickValue()
		{
			Vector3 origin = JoystickBG.renderer.bounds.center;
			Vector3 pos = Joystick.transform.position;
			
			// An offset equal to extents.x × joystickXPosMod gives 1; a drag past that can exceed
			// 1.
			float dir = (pos.x - origin.x) / (JoystickBG.renderer.bounds.extents.x * joystickXPosMod);
			
			return dir; 
		}
			
		public void GetButtonState()
		{
			if (Joystick.controlState == UIButton.CONTROL_STATE.ACTIVE)
			joyActive = true;
			
			else
			joyActive = false;
		}
}
