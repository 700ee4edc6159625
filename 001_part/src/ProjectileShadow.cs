/*
 * Keeps a shadow object under its parent each frame. Start records the parent, detaches the shadow
 * and saves its scale. Update casts a ray along gravity from the parent to GroundMask and places
 * the shadow just above the hit point. It then tilts the shadow to the surface and shrinks it with
 * distance. Once Parent is null, the shadow destroys itself.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ProjectileShadow : MonoBehaviour
{
	public Transform Parent;

	public Transform RotatingObject;

	public float DistanceFromGround = 0.1f;

	public LayerMask GroundMask;

	private Vector3 defaultSize;

	public virtual void Start()
	{
		// Parent has to be read before unparenting, because setting parent to null loses the link.
		Parent = transform.parent;
		transform.parent = null;
		defaultSize = transform.localScale;
	}

	public virtual void Update()
	{
		if (Parent != null)
		{
			RaycastHit hitInfo = default(RaycastHit);
			// With no hit, the shadow stays where it was last placed.
			if (Physics.Raycast(Parent.position, Physics.gravity, out hitInfo, float.PositiveInfinity, GroundMask))
			{
				transform.position = hitInfo.point;
				float height = transform.position.y + DistanceFromGround;
				Vector3 position = transform.position;
				position.y = height;
				transform.position = position;
				if (RotatingObject)
				{
					transform.rotation = Quaternion.FromToRotation(Vector3.up, hitInfo.normal);
					float yaw = RotatingObject.eulerAngles.y;
					Vector3 eulerAngles = transform.eulerAngles;
					eulerAngles.y = yaw;
					transform.eulerAngles = eulerAngles;
				}
				else
				{
					transform.rotation = Quaternion.FromToRotation(Vector3.up, hitInfo.normal);
				}
				// Scale falls linearly from full size at distance 0 to half size at 10 units, so a
				// distance of 5 gives 0.75; Lerp clamps t, so beyond 10 it stays at half.
				transform.localScale = defaultSize * Mathf.Lerp(1f, 0.5f, hitInfo.distance / 10);
			}
		}
		else
		{
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	public virtual void Main()
	{
	}
}
