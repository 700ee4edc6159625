/*
 * Places a GUI object at a fixed point on guiCamera's viewport when it wakes. It then shifts the
 * object by half its renderer size so that the chosen edge or corner lands on that point, not its
 * centre. The editor gizmo applies the opposite shift to show where that anchor point sits. The
 * object's local z is kept, so only x and y come from the viewport.
 */
using UnityEngine;

public class ViewportPosition : MonoBehaviour
{
	/// <summary>
	/// x and y are viewport fractions from 0 to 1, measured from the camera's bottom-left; z is
	/// overwritten in Awake with the current local z, which ViewportToWorldPoint uses as the
	/// distance from the camera.
	/// </summary>
	public Vector3 viewportPosition;
	public Camera guiCamera;
	public BoundsType type = BoundsType.Center;
	public float gizmoSize = 1.0F;

	public virtual void Awake ()
	{
		viewportPosition.z = this.transform.localPosition.z;
		Vector3 worldPosition = guiCamera.ViewportToWorldPoint(viewportPosition);
		// Without a renderer there are no bounds, so the centre sits on the point, as it also does
		// for Center, which has no case. Example: TopRight with extents (0.5, 0.25) moves the
		// centre 0.5 left and 0.25 down, so the top-right corner meets the point.
		if ( this.renderer )
		{
			switch ( type )
			{
				case BoundsType.CenterRight:
					worldPosition.x -= this.renderer.bounds.extents.x;
					break;
				case BoundsType.CenterLeft:
					worldPosition.x += this.renderer.bounds.extents.x;
					break;
				case BoundsType.TopRight:
					worldPosition.x -= this.renderer.bounds.extents.x;
					worldPosition.y -= this.renderer.bounds.extents.y;
					break;
				case BoundsType.TopCenter:
					worldPosition.y -= this.renderer.bounds.extents.y;
					break;
				case BoundsType.TopLeft:
					worldPosition.x += this.renderer.bounds.extents.x;
					worldPosition.y -= this.renderer.bounds.extents.y;
					break;
				case BoundsType.BottomRight:
					worldPosition.x -= this.renderer.bounds.extents.x;
					worldPosition.y += this.renderer.bounds.extents.y;
					break;
				case BoundsType.BottomCenter:
					worldPosition.y += this.renderer.bounds.extents.y;
					break;
				case BoundsType.BottomLeft:
					worldPosition.x += this.renderer.bounds.extents.x;
					worldPosition.y += this.renderer.bounds.extents.y;
					break;
			}
		}

		// Setting the world position also takes z from the viewport conversion, so local z is
		// restored afterwards to keep the object's depth under its parent.
		this.transform.position = worldPosition;
		Vector3 localPosition = this.transform.localPosition;
		localPosition.z = viewportPosition.z;
		this.transform.localPosition = localPosition;
	}

	/// <summary>
	/// Reverses the Awake offset from the current centre, so the red sphere marks the anchored edge
	/// or corner rather than the centre.
	/// </summary>
	public virtual void OnDrawGizmosSelected ()
	{
		Gizmos.color = Color.red;
		Vector3 worldPosition = this.transform.position;
		if ( this.renderer )
		{
			switch ( type )
			{
				case BoundsType.CenterRight:
					worldPosition.x += this.renderer.bounds.extents.x;
					break;
				case BoundsType.CenterLeft:
					worldPosition.x -= this.renderer.bounds.extents.x;
					break;
				case BoundsType.TopRight:
					worldPosition.x += this.renderer.bounds.extents.x;
					worldPosition.y += this.renderer.bounds.extents.y;
					break;
				case BoundsType.TopCenter:
					worldPosition.y += this.renderer.bounds.extents.y;
					break;
				case BoundsType.TopLeft:
					worldPosition.x -= this.renderer.bounds.extents.x;
					worldPosition.y += this.renderer.bounds.extents.y;
					break;
				case BoundsType.BottomRight:
					worldPosition.x += this.renderer.bounds.extents.x;
					worldPosition.y -= this.renderer.bounds.extents.y;
					break;
				case BoundsType.BottomCenter:
					worldPosition.y -= this.renderer.bounds.extents.y;
					break;
				case BoundsType.BottomLeft:
					worldPosition.x -= this.renderer.bounds.extents.x;
					worldPosition.y -= this.renderer.bounds.extents.y;
					break;
			}
		}
		Gizmos.DrawSphere(worldPosition, gizmoSize);
	}
}
