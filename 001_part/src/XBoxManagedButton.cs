/*
 * Holds the four neighbour links the gamepad controller walks when moving focus, and caches this
 * object's AutoSpriteControlBase in Awake.
 */
using UnityEngine;

public class XBoxManagedButton : MonoBehaviour
{
	public XBoxManagedButton ButtonUp;
	public XBoxManagedButton ButtonDown;
	public XBoxManagedButton ButtonLeft;
	public XBoxManagedButton ButtonRight;

	[HideInInspector]
	public AutoSpriteControlBase ThisButton;

	public virtual void Awake ()
	{
		ThisButton = (AutoSpriteControlBase)this.gameObject.GetComponent(typeof(AutoSpriteControlBase));
	}
}
