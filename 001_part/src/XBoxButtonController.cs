/*
 * Drives a set of linked UI buttons from a gamepad or Fire TV remote by sending them synthetic
 * pointer events. Each frame, Update reads the axes and the Fire1/Jump buttons and moves focus
 * along the XBoxManagedButton neighbour links. It turns press and release into PRESS, RELEASE and
 * TAP events on the focused button. A focus change sends MOVE_OFF to the old button and MOVE or
 * TAP to the new one through one shared POINTER_INFO. Other scripts can redirect focus through the
 * SetNewActiveButton methods and can pause input handling.
 */
using UnityEngine;
using System;

public class XBoxButtonController : MonoBehaviour
{
	public UIPanelManager PanelManager;
	// Set one and only one button this to active or the contoroller wont work.
	public XBoxManagedButton StartButton;
	public SpriteText DebugText;

	/// <summary>
	/// Focused button; while it is null or inactive in the hierarchy, Update does nothing beyond
	/// the debug keys.
	/// </summary>
	private XBoxManagedButton ActiveButton;
	private POINTER_INFO ptr;
	/// <summary>
	/// releasedAxis re-arms navigation after a move; releasedButton is true while no press is in
	/// progress.
	/// </summary>
	private bool releasedAxis = true;
	private bool releasedButton = true;
	/// <summary>
	/// Set when focus moves while the button is held, so the eventual release does not tap the
	/// newly focused button.
	/// </summary>
	private bool movedFromButtonWhilePressed = false;
	public float autoAxisTimeOut = 0.4f;
	private DateTime startTime;
	/// <summary>
	/// In tap mode, landing on a button sends TAP instead of MOVE, and the press, release and tap
	/// events are suppressed.
	/// </summary>
	private bool sendTapControl = false;
	private bool controlPaused = false;

	void Start()
	{
		// Init the POINTER_INFO
		ptr = new POINTER_INFO();

		// If StartButton is missing or inactive, nothing is focused until a SetNewActiveButton
		// call.
		if (StartButton != null && StartButton.gameObject.activeInHierarchy )
			SetNewActiveButton(StartButton);
	}

	void Update ()
	{
		DebugKeys();
		if ( controlPaused || ActiveButton == null || !ActiveButton.gameObject.activeInHierarchy )
			return;

		float horizontalAxis;
		float verticalAxis;
		bool isPressed;

		if ( DevicePrefs.OnFireTv )
		{
			horizontalAxis = Mathf.Clamp( Input.GetAxis("Horizontal") + Input.GetAxis("FireTVDpadHorizontal"), -1.0F, 1.0F);
			// The Fire TV d-pad's vertical axis is subtracted and each sum is clamped to ±1, so
			// the stick and the pad can be used together.
			verticalAxis = Mathf.Clamp( Input.GetAxis("Vertical") - Input.GetAxis("FireTVDpadVertical"), -1.0F, 1.0F);
			isPressed = Input.GetButton("Fire1") || Input.GetButton("Jump");
		}
		else
		{
			horizontalAxis = Input.GetAxis("Horizontal");
			verticalAxis = Input.GetAxis("Vertical");
			isPressed = Input.GetButton("Fire1") || Input.GetButton("Jump");
		}

		if ( DebugText != null )
			DebugText.Text = "Vertical Joystick: " + Input.GetAxis("Vertical") + "\n" +
							 "Horizontal Joystick: " + Input.GetAxis("Horizontal") + "\n" +
							 "FireTVDpadVertical: " + Input.GetAxis("FireTVDpadVertical") + "\n" +
							 "FireTVDpadHorizontal: " + Input.GetAxis("FireTVDpadHorizontal") + "\n" +
							 "verticalAxis: " + verticalAxis + "\n" +
							 "horizontalAxis: " + horizontalAxis;

		// A move needs an axis past 0.9, and both axes are checked, so a diagonal can move
		// horizontally and vertically in one frame. Example: holding right at 1.0 moves at once,
		// then moves again once more than autoAxisTimeOut (0.4 s) has passed, giving auto-repeat.
		if (releasedAxis)
		{
			if ( Mathf.Abs(horizontalAxis) > 0.9f )
			{
				// Leaving a held button releases it and marks the press, so its later release is
				// not a tap.
				if ( !releasedButton )
				{
					movedFromButtonWhilePressed = true;
					ReleaseButton();
				}

				releasedAxis = false;
				startTime = DateTime.Now;
				if ( horizontalAxis > 0 )
					MoveRight();
				else
					MoveLeft();
			}
			if ( Mathf.Abs(verticalAxis) > 0.9f )
			{
				if ( !releasedButton )
				{
					movedFromButtonWhilePressed = true;
					ReleaseButton();
				}

				releasedAxis = false;
				startTime = DateTime.Now;
				if ( verticalAxis < 0 )
					MoveDown();
				else
					MoveUp();
			}
		}
		else if( Mathf.Abs(horizontalAxis) < 0.1f && Mathf.Abs(verticalAxis) < 0.1f || ((DateTime.Now - startTime).TotalSeconds > autoAxisTimeOut) )
		{
			// Re-armed when both axes fall inside the 0.1 dead zone or the timeout expires.
			releasedAxis = true;
		}

		// PRESS is sent on the frame the button goes down; TAP follows on the frame it comes up,
		// unless focus moved in between.
		if ( releasedButton )
		{
			if( isPressed )
			{
				PressButton();
				releasedButton = false;
			}
		}
		else
		{
			if ( !isPressed )
			{
				if ( movedFromButtonWhilePressed )
					movedFromButtonWhilePressed = false;
				else
					TapButton();

				releasedButton = true;
			}
		}
	}

	/// <summary>
	/// Keys 1 and 2 bring in the two pause panels; this runs before the pause check in Update, so
	/// it works even while control is paused.
	/// </summary>
	public virtual void DebugKeys()
	{
		if(Input.GetKeyDown("1"))
			PanelManager.BringIn("Panel_Pause");
		if(Input.GetKeyDown("2"))
			PanelManager.BringIn("Panel_Pause2");
	}

	/// <summary>
	/// Walks the right-hand links from the focused button to the first one that is enabled and
	/// active in the hierarchy. Reaching the end of the chain leaves focus unchanged, and coming
	/// back round to the focused button ends the walk with no change. MoveLeft, MoveUp and MoveDown
	/// do the same along their own links.
	/// </summary>
	private void MoveRight()
	{
		if ( ActiveButton.ButtonRight == null )
			return;

		XBoxManagedButton newActive = ActiveButton.ButtonRight;
		while( ActiveButton != newActive )
		{
			if( newActive.ThisButton.controlIsEnabled == true && newActive.ThisButton.gameObject.activeInHierarchy == true)
				break;
			else if( newActive.ButtonRight == null )
				return;
			else
				newActive = newActive.ButtonRight;
		}

		if ( ActiveButton == newActive )
			return;

		DeactivateButton(ActiveButton);
		ActivateButton(newActive, false);

		ActiveButton = newActive;
	}

	private void MoveLeft()
	{
		if ( ActiveButton.ButtonLeft == null )
			return;

		XBoxManagedButton newActive = ActiveButton.ButtonLeft;
		while( ActiveButton != newActive )
		{
			if( newActive.ThisButton.controlIsEnabled == true && newActive.ThisButton.gameObject.activeInHierarchy == true)
				break;
			else if( newActive.ButtonLeft == null )
				return;
			else
				newActive = newActive.ButtonLeft;

		}

		if ( ActiveButton == newActive )
			return;

		DeactivateButton(ActiveButton);
		ActivateButton(newActive, false);

		ActiveButton = newActive;
	}

	private void MoveUp()
	{
		if ( ActiveButton.ButtonUp == null )
			return;

		XBoxManagedButton newActive = ActiveButton.ButtonUp;
		while( ActiveButton != newActive )
		{
			if( newActive.ThisButton.controlIsEnabled == true && newActive.ThisButton.gameObject.activeInHierarchy == true )
				break;
			else if( newActive.ButtonUp == null )
				return;
			else
				newActive = newActive.ButtonUp;
		}

		if ( ActiveButton == newActive )
			return;

		DeactivateButton(ActiveButton);
		ActivateButton(newActive, false);

		ActiveButton = newActive;
	}

	private void MoveDown()
	{
		if ( ActiveButton.ButtonDown == null )
			return;

		XBoxManagedButton newActive = ActiveButton.ButtonDown;
		while( ActiveButton != newActive )
		{
			if( newActive.ThisButton.controlIsEnabled == true && newActive.ThisButton.gameObject.activeInHierarchy == true)
				break;
			else if( newActive.ButtonDown == null )
				return;
			else
				newActive = newActive.ButtonDown;
		}

		if ( ActiveButton == newActive )
			return;

		DeactivateButton(ActiveButton);
		ActivateButton(newActive, false);

		ActiveButton = newActive;
	}

	/// <summary>
	/// Sends MOVE_OFF so the button leaves its hover state; the shared ptr is reset before each
	/// event is filled in.
	/// </summary>
	private void DeactivateButton( XBoxManagedButton btn )
	{
		ptr.Reset(0);
		ptr.evt = POINTER_INFO.INPUT_EVENT.MOVE_OFF;
		btn.ThisButton.OnInput(ref ptr);
	}

	/// <summary>
	/// stopSound is true only when called from SetNewActiveButton; ordinary navigation passes
	/// false.
	/// </summary>
	private void ActivateButton( XBoxManagedButton btn, bool stopSound )
	{
		ptr.Reset(0);
		ptr.stopSound = stopSound;

		if (sendTapControl)
			ptr.evt = POINTER_INFO.INPUT_EVENT.TAP;
		else
			ptr.evt = POINTER_INFO.INPUT_EVENT.MOVE;

		btn.ThisButton.OnInput(ref ptr);
	}

	private void PressButton()
	{
		if (sendTapControl)
			return;
		ptr.Reset(0);
		ptr.evt = POINTER_INFO.INPUT_EVENT.PRESS;
		ActiveButton.ThisButton.OnInput(ref ptr);
	}

	/// <summary>
	/// After RELEASE, the button is sent MOVE again so it shows as focused.
	/// </summary>
	private void ReleaseButton()
	{
		if (sendTapControl)
			return;
		ptr.Reset(0);
		ptr.evt = POINTER_INFO.INPUT_EVENT.RELEASE;
		ActiveButton.ThisButton.OnInput(ref ptr);
		ActivateButton(ActiveButton, false);
	}

	/// <summary>
	/// TAP is followed by MOVE so the button returns to its focused look.
	/// </summary>
	private void TapButton()
	{
		if (sendTapControl)
			return;
		ptr.Reset(0);
		ptr.evt = POINTER_INFO.INPUT_EVENT.TAP;
		ActiveButton.ThisButton.OnInput(ref ptr);
		ActivateButton(ActiveButton, false);
	}

	/// <summary>
	/// Looks up the XBoxManagedButton on btn's object and focuses it in hover mode; a held press is
	/// marked so its release does not tap the new target.
	/// </summary>
	public virtual void SetNewActiveButtonAndUseOverControl( UIButton btn )
	{
		XBoxManagedButton xboxButton = (XBoxManagedButton)btn.gameObject.GetComponent(typeof(XBoxManagedButton));
		if ( xboxButton == null )
		{
			print("Attach the XBoxManagedButton script to use " + btn.gameObject.name + " as an XBox Button");
			return;
		}

		if ( !releasedButton )
		{
			movedFromButtonWhilePressed = true;

		}
		sendTapControl = false;
		SetNewActiveButton( xboxButton );
	}

	/// <summary>
	/// Same as SetNewActiveButtonAndUseOverControl but switches to tap mode, so the newly focused
	/// button receives TAP at once.
	/// </summary>
	public virtual void SetNewActiveButtonAndUseTapControl( UIButton btn )
	{
		XBoxManagedButton xboxButton = (XBoxManagedButton)btn.gameObject.GetComponent(typeof(XBoxManagedButton));
		if ( xboxButton == null )
		{
			print("Attach the XBoxManagedButton script to use " + btn.gameObject.name + " as an XBox Button");
			return;
		}

		if ( !releasedButton )
		{
			movedFromButtonWhilePressed = true;

		}
		sendTapControl = true;
		SetNewActiveButton( xboxButton );
	}

	/// <summary>
	/// Sets focus directly, without walking links, and sends the activation event with stopSound
	/// true.
	/// </summary>
	public virtual void SetNewActiveButton( XBoxManagedButton btn )
	{
		ActiveButton = btn;
		ActivateButton(ActiveButton, true);
	}

	/// <summary>
	/// While paused, Update stops after the debug keys; flags such as a held press are kept for
	/// when control resumes.
	/// </summary>
	public virtual void PauseGamepadButtonControl()
	{
		controlPaused = true;
	}

	public virtual void ResumeGamepadButtonControl()
	{
		controlPaused = false;
	}

	/// <summary>
	/// Logs the focused button's name; ActiveButton must be set.
	/// </summary>
	public virtual void TestFunction()
	{
		print("Function Invoked by " + ActiveButton.gameObject.name);
	}

	public virtual void ToPanel1 ()
	{
		PanelManager.BringIn("Panel_Pause");
	}

	public virtual void ToPanel2 ()
	{
		PanelManager.BringIn("Panel_Pause2");
	}
}
