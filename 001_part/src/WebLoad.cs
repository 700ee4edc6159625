/*
 * Loads the TitleMenu scene on the frame the Fire1 button is released.
 */
using UnityEngine;

public class WebLoad : MonoBehaviour
{
	public virtual void Update ()
	{
		if(Input.GetButtonUp("Fire1"))
			Application.LoadLevel("TitleMenu");
	}
}
