// Stand-in for EZ GUI's UIPanelManager and UIPanelBase (with this project's XBoxButtonStartButton).
using UnityEngine;

public class UIPanelBase : MonoBehaviour
{
	public UIButton XBoxButtonStartButton;
}

// BringIn shows the named child panel alone and makes it CurrentPanel; the panel's
// XBoxButtonStartButton, if set, gets the gamepad focus (SetNewActiveButtonAndUseOverControl).
public class UIPanelManager : MonoBehaviour
{
	public UIPanelBase CurrentPanel { get; private set; }

	public void BringIn(string panelName)
	{
		Transform t = transform.Find(panelName);
		UIPanelBase panel = t == null ? null : t.GetComponent<UIPanelBase>();
		if(panel == null)
		{
			Debug.LogWarning("UIPanelManager " + name + " has no panel named " + panelName);
			return;
		}
		foreach(Transform child in transform)
			if(child != t && child.GetComponent<UIPanelBase>() != null) child.gameObject.SetActive(false);
		panel.gameObject.SetActive(true);
		CurrentPanel = panel;
		if(panel.XBoxButtonStartButton != null) Engine.Broadcast("SetNewActiveButtonAndUseOverControl", panel.XBoxButtonStartButton);
	}

	public void Dismiss()
	{
		if(CurrentPanel != null) CurrentPanel.gameObject.SetActive(false);
		CurrentPanel = null;
	}
}
