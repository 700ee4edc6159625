// Stand-in for Unity's Camera: a plain perspective projection from the transform, fieldOfView and Screen size.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		// Vertical, in degrees.
		public float fieldOfView = 60f;

		// The first enabled camera on an active object tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach(GameObject go in Engine.SceneObjects())
				{
					if(!go.activeInHierarchy || go.tag != "MainCamera") continue;
					foreach(Camera c in go.GetComponents<Camera>()) if(c.enabled) return c;
				}
				return null;
			}
		}

		// Half the view's height at distance 1, and its width over height.
		float HalfHeight { get { return (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }
		float Aspect { get { return (float)Screen.width / Screen.height; } }

		// Screen points are pixels from the bottom-left corner; z is the distance along the view direction.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = v.z * HalfHeight;
			return new Vector3((v.x / (h * Aspect) + 1f) * 0.5f * Screen.width, (v.y / h + 1f) * 0.5f * Screen.height, v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
		}

		// Viewport points run from (0,0) bottom-left to (1,1) top-right.
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float h = position.z * HalfHeight;
			Vector3 local = new Vector3((position.x * 2f - 1f) * h * Aspect, (position.y * 2f - 1f) * h, position.z);
			return transform.position + transform.rotation * local;
		}
	}
}
