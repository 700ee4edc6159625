// Stand-in for Unity's physics components: Collider (world bounds), BoxCollider and Rigidbody.
using System;

namespace UnityEngine
{
	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		internal abstract Vector3 LocalCenter { get; }
		internal abstract Vector3 LocalSize { get; }

		// The world box around the collider: its local box turned, scaled and moved by the transform.
		public Bounds bounds
		{
			get
			{
				Transform t = transform;
				Vector3 e = Vector3.Scale(LocalSize, t.lossyScale) * 0.5f;
				Quaternion r = t.rotation;
				Vector3 x = r * new Vector3(e.x, 0f, 0f), y = r * new Vector3(0f, e.y, 0f), z = r * new Vector3(0f, 0f, e.z);
				Vector3 ext = new Vector3(Math.Abs(x.x) + Math.Abs(y.x) + Math.Abs(z.x), Math.Abs(x.y) + Math.Abs(y.y) + Math.Abs(z.y), Math.Abs(x.z) + Math.Abs(y.z) + Math.Abs(z.z));
				return new Bounds(t.TransformPoint(LocalCenter), ext * 2f);
			}
		}

		// The rigidbody on this object or the nearest parent that has one.
		public Rigidbody attachedRigidbody
		{
			get
			{
				for(Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody rb = t.GetComponent<Rigidbody>();
					if(rb != null) return rb;
				}
				return null;
			}
		}

		internal bool Live { get { return !destroyed && enabled && !go.destroyed && go.activeInHierarchy; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalSize { get { return size; } }
	}

	public class Rigidbody : Component
	{
		const float MaxAngularVelocity = 7f;
		Vector3 linear, angular, force;
		bool sleeping;

		public float mass = 1f;
		public float drag;
		public bool useGravity = true;
		public bool isKinematic;

		// Setting a velocity or adding a force wakes the body, as in Unity.
		public Vector3 velocity { get { return linear; } set { linear = value; sleeping = false; } }
		public Vector3 angularVelocity
		{
			get { return angular; }
			set { angular = value.magnitude > MaxAngularVelocity ? value.normalized * MaxAngularVelocity : value; sleeping = false; }
		}

		// Forces (ForceMode.Force) gather until the next physics step, which turns them into velocity.
		public void AddForce(Vector3 f) { force += f; sleeping = false; }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
		public void AddRelativeForce(float x, float y, float z) { AddForce(transform.TransformDirection(new Vector3(x, y, z))); }

		// Pushes away from the blast point lowered by upwardsModifier, fading to nothing at the radius.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
		{
			Vector3 away = transform.position - (explosionPosition - Vector3.up * upwardsModifier);
			float distance = (transform.position - explosionPosition).magnitude;
			if(explosionRadius > 0f && distance > explosionRadius) return;
			float falloff = explosionRadius > 0f ? 1f - distance / explosionRadius : 1f;
			AddForce(away.normalized * explosionForce * falloff);
		}

		public void Sleep() { sleeping = true; linear = angular = force = Vector3.zero; }
		public bool IsSleeping() { return sleeping; }

		internal bool Moves { get { return !isKinematic && !sleeping; } }
		internal Vector3 RestingVelocity { get { return Moves ? linear : Vector3.zero; } }
		internal void StopAlong(float y) { linear.y = y; }

		// One fixed step: forces and gravity into velocity, drag as damping, then the transform moves.
		internal void Integrate(float dt)
		{
			Vector3 f = force;
			force = Vector3.zero;
			if(!Moves) return;
			linear += (f / mass + (useGravity ? Physics.gravity : Vector3.zero)) * dt;
			linear *= Mathf.Clamp01(1f - drag * dt);
			transform.position += linear * dt;
			if(angular != Vector3.zero)
				transform.rotation = Quaternion.AngleAxis(angular.magnitude * dt * Mathf.Rad2Deg, angular) * transform.rotation;
		}
	}
}
