// Stands in for the Unity engine: colliders, bodies, agents and raycasts. Colliders are spheres
// compared on the X/Z plane; the physics step itself is in Engine.cs.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	/// <summary>Moves its object by velocity at each physics step; no gravity, nothing blocks it.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	/// <summary>Walks its object straight toward the destination at its speed, on the X/Z plane.</summary>
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public Vector3 destination { get; private set; }
		internal bool hasDestination;

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			hasDestination = true;
			return true;
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
		}

		/// <summary>
		/// The nearest active collider in the mask that the ray enters within the distance. A
		/// collider that holds the origin is not hit.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float a = d.x * d.x + d.z * d.z;
			float best = maxDistance;
			if (a <= 0f) return false;
			foreach (SphereCollider col in Engine.ActiveColliders())
			{
				if ((layerMask & (1 << col.gameObject.layer)) == 0) continue;
				Vector3 c = col.transform.position;
				float ox = origin.x - c.x, oz = origin.z - c.z;
				float inside = ox * ox + oz * oz - col.radius * col.radius;
				float b = ox * d.x + oz * d.z;
				float disc = b * b - a * inside;
				if (inside <= 0f || disc < 0f) continue;
				float t = (-b - (float)Math.Sqrt(disc)) / a;
				if (t < 0f || t > best) continue;
				best = t;
				hitInfo.collider = col;
				hitInfo.point = origin + d * t;
			}
			return hitInfo.collider != null;
		}
	}
}
