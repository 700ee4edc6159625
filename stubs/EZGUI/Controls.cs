// Stand-in for EZ GUI's controls: AutoSpriteControlBase, UIButton, UIStateToggleBtn, UISlider, POINTER_INFO.
using UnityEngine;

public struct POINTER_INFO
{
	public enum INPUT_EVENT { NO_CHANGE, PRESS, RELEASE, TAP, MOVE, MOVE_OFF }

	public INPUT_EVENT evt;
	public bool stopSound;

	public void Reset(int id)
	{
		evt = INPUT_EVENT.NO_CHANGE;
		stopSound = false;
	}
}

// A release or tap on an enabled control calls methodToInvoke on scriptWithMethodToInvoke.
public class AutoSpriteControlBase : MonoBehaviour
{
	public Color Color = Color.white;
	public bool controlIsEnabled = true;
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = "";
	public bool Hidden { get; private set; }

	public void Hide(bool hide) { Hidden = hide; }

	// The named method runs on that one script; one returning IEnumerator runs as a coroutine.
	public virtual void OnInput(ref POINTER_INFO ptr)
	{
		if(!controlIsEnabled || (ptr.evt != POINTER_INFO.INPUT_EVENT.RELEASE && ptr.evt != POINTER_INFO.INPUT_EVENT.TAP)) return;
		Clicked();
		if(scriptWithMethodToInvoke != null && !string.IsNullOrEmpty(methodToInvoke)) scriptWithMethodToInvoke.StartCoroutine(methodToInvoke);
	}

	protected virtual void Clicked() { }
}

public class UIButton : AutoSpriteControlBase
{
	public enum CONTROL_STATE { NORMAL, OVER, ACTIVE, DISABLED }

	CONTROL_STATE state;
	string text = "";
	public SpriteText spriteText;

	public CONTROL_STATE controlState { get { return controlIsEnabled ? state : CONTROL_STATE.DISABLED; } }

	public string Text
	{
		get { return spriteText != null ? spriteText.Text : text; }
		set { text = value; if(spriteText != null) spriteText.Text = value; }
	}

	public override void OnInput(ref POINTER_INFO ptr)
	{
		if(!controlIsEnabled) return;
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS) state = CONTROL_STATE.ACTIVE;
		else if(ptr.evt == POINTER_INFO.INPUT_EVENT.MOVE) state = CONTROL_STATE.OVER;
		else if(ptr.evt != POINTER_INFO.INPUT_EVENT.NO_CHANGE) state = CONTROL_STATE.NORMAL;
		base.OnInput(ref ptr);
	}
}

// Each click moves to the next of stateCount states (wrapping) before methodToInvoke runs.
public class UIStateToggleBtn : AutoSpriteControlBase
{
	public int stateCount = 2;
	public int StateNum { get; private set; }

	public void SetToggleState(int s) { StateNum = Mathf.Clamp(s, 0, stateCount - 1); }

	protected override void Clicked() { StateNum = (StateNum + 1) % stateCount; }
}

public class UISlider : AutoSpriteControlBase
{
	float value;

	public float Value { get { return value; } set { this.value = Mathf.Clamp01(value); } }
	public Color color { get { return Color; } set { Color = value; } }
}
