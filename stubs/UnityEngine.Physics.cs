// Stand-in for the Unity engine (UnityEngine) physics and navigation: plain bounding-sphere triggers
// and ray casts, velocity-only rigid bodies and a straight-line NavMeshAgent, written for this game,
// not the engine. There is no gravity and no ground friction (the ground is flat at y = 0).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	/// <summary>A collision shape. The stand-in treats every shape as its bounding sphere (scale
	/// ignored). ToString gives e.g. "Car1 (UnityEngine.BoxCollider)".</summary>
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		/// <summary>The nearest Rigidbody on this object or its parents.</summary>
		public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();

		internal virtual Vector3 LocalCenter => Vector3.zero;
		internal virtual float BoundingRadius => 0f;
		internal Vector3 WorldCenter => transform.TransformPoint(LocalCenter);
		internal bool Live => !IsDead && enabled && owner.activeInHierarchy;
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		internal override Vector3 LocalCenter => center;
		internal override float BoundingRadius => radius;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		internal override Vector3 LocalCenter => center;
		internal override float BoundingRadius => size.magnitude * 0.5f;
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		internal override Vector3 LocalCenter => center;
		internal override float BoundingRadius => Mathf.Max(radius, height * 0.5f);
	}

	/// <summary>A body moved by its velocity each physics step (unless kinematic); drag slows it.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public float mass { get; set; } = 1f;
		public bool useGravity { get; set; } = true;
		public bool isKinematic { get; set; }

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			switch (mode)
			{
				case ForceMode.Force:
					velocity += force / mass * Time.deltaTime;
					break;
				case ForceMode.Acceleration:
					velocity += force * Time.deltaTime;
					break;
				case ForceMode.Impulse:
					velocity += force / mass;
					break;
				case ForceMode.VelocityChange:
					velocity += force;
					break;
			}
		}

		internal void Step(float dt)
		{
			if (velocity == Vector3.zero)
				return;
			transform.position += velocity * dt;
			// v /= 1 + drag·dt; a drag that large stops the body at once
			float k = drag * dt;
			velocity = k >= 100f ? Vector3.zero : velocity / (1f + k);
			if (velocity.sqrMagnitude < 1e-8f)
				velocity = Vector3.zero;
		}
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
		public Transform transform => collider?.transform;
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		/// <summary>The nearest enabled collider (trigger or not) on an active object that the ray
		/// enters within maxDistance; colliders that contain the origin are not hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity)
		{
			hitInfo = default;
			Vector3 dir = direction.normalized;
			if (dir == Vector3.zero)
				return false;
			float best = maxDistance;
			bool hit = false;
			foreach (Collider c in EngineHost.All<Collider>())
			{
				if (!c.Live)
					continue;
				float r = c.BoundingRadius;
				Vector3 oc = origin - c.WorldCenter;
				float b = Vector3.Dot(oc, dir), q = oc.sqrMagnitude - r * r;
				if (q <= 0f)
					continue;
				float disc = b * b - q;
				if (disc < 0f)
					continue;
				float t = -b - Mathf.Sqrt(disc);
				if (t < 0f || t > best)
					continue;
				best = t;
				hit = true;
				hitInfo = new RaycastHit { collider = c, point = origin + dir * t, distance = t };
			}
			return hit;
		}

		internal static void Clear() => touching.Clear();

		/// <summary>One physics step: bodies move, agents walk, new trigger contacts are reported.</summary>
		internal static void Step(float dt)
		{
			foreach (Rigidbody body in EngineHost.All<Rigidbody>())
				if (!body.isKinematic && body.gameObject.activeInHierarchy)
					body.Step(dt);
			foreach (NavMeshAgent agent in EngineHost.All<NavMeshAgent>())
				if (agent.isActiveAndEnabled)
					agent.Step(dt);
			Triggers();
		}

		// A pair of enabled colliders on different active objects, one of them a trigger, whose
		// bounding spheres begin to overlap: OnTriggerEnter(other) goes to every script (enabled or
		// not, as in the engine) on each side's object, and on its attached Rigidbody's object.
		static void Triggers()
		{
			var live = new List<Collider>();
			foreach (Collider c in EngineHost.All<Collider>())
				if (c.Live)
					live.Add(c);
			var centers = new Vector3[live.Count];
			var radii = new float[live.Count];
			var triggers = new bool[live.Count];
			for (int i = 0; i < live.Count; i++)
			{
				centers[i] = live[i].WorldCenter;
				radii[i] = live[i].BoundingRadius;
				triggers[i] = live[i].isTrigger;
			}
			var now = new HashSet<(Collider, Collider)>();
			var entered = new List<(Collider, Collider)>();
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count; j++)
				{
					if (!triggers[i] && !triggers[j])
						continue;
					float r = radii[i] + radii[j];
					Collider a = live[i], b = live[j];
					if ((centers[i] - centers[j]).sqrMagnitude > r * r || ReferenceEquals(a.gameObject, b.gameObject))
						continue;
					now.Add((a, b));
					if (!touching.Contains((a, b)) && !touching.Contains((b, a)))
						entered.Add((a, b));
				}
			touching = now;
			foreach ((Collider a, Collider b) in entered)
			{
				if (a.Live && b.Live)
					Notify(a, b);
				if (a.Live && b.Live)
					Notify(b, a);
			}
		}

		static void Notify(Collider self, Collider other)
		{
			var targets = new List<GameObject> { self.gameObject };
			Rigidbody body = self.attachedRigidbody;
			if (body != null && !ReferenceEquals(body.gameObject, self.gameObject))
				targets.Add(body.gameObject);
			foreach (GameObject go in targets)
				foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
					if (!mb.IsDead)
						EngineHost.Send(mb, "OnTriggerEnter", other);
		}
	}

	/// <summary>Layer names the game uses: Default 0, Car 8, Building 9, PeopleWalking 10.</summary>
	public struct LayerMask
	{
		public static int NameToLayer(string layerName)
		{
			switch (layerName)
			{
				case "Default": return 0;
				case "Car": return 8;
				case "Building": return 9;
				case "PeopleWalking": return 10;
				default: return -1;
			}
		}
	}

	/// <summary>
	/// Walks its object in a straight line toward the destination at speed (no mesh, no
	/// acceleration), facing the way it goes, and stops stoppingDistance short of it. Disabling
	/// the agent drops its destination. remainingDistance is measured on the ground (x, z) and is
	/// 0 without a destination.
	/// </summary>
	public class NavMeshAgent : Behaviour
	{
		Vector3 target;
		bool hasPath;

		public float speed { get; set; } = 3.5f;
		public float acceleration { get; set; } = 8f;
		public float stoppingDistance { get; set; }
		public bool isStopped { get; set; }
		public bool pathPending => false;

		public Vector3 destination
		{
			get => hasPath ? target : transform.position;
			set
			{
				target = value;
				hasPath = true;
			}
		}

		public float remainingDistance
		{
			get
			{
				if (!hasPath)
					return 0f;
				Vector3 d = target - transform.position;
				return Mathf.Sqrt(d.x * d.x + d.z * d.z);
			}
		}

		public void Stop() => isStopped = true;
		public void Resume() => isStopped = false;

		internal override void EnabledChanged()
		{
			if (!enabled)
				hasPath = false;
		}

		internal void Step(float dt)
		{
			if (!hasPath || isStopped || speed <= 0f)
				return;
			Vector3 pos = transform.position, d = target - pos;
			float left = d.magnitude - stoppingDistance;
			if (left <= 0f)
				return;
			Vector3 flat = new Vector3(d.x, 0f, d.z);
			if (flat.sqrMagnitude > 1e-8f)
				transform.rotation = Quaternion.LookRotation(flat);
			transform.position = pos + d.normalized * Mathf.Min(speed * dt, left);
		}
	}
}
