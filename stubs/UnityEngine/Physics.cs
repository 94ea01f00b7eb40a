// Stand-in for the Unity engine (not Unity itself): plain physics. Bodies are integrated each step
// (gravity, forces, then position and rotation), box colliders overlap and raycast, and overlapping
// pairs send trigger and collision messages. There is no collision response: bodies pass through.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
	public enum ConfigurableJointMotion { Locked, Limited, Free }

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { LayerMask m; m.value = value; return m; }
	}

	public class Rigidbody : Component
	{
		Vector3 linearVelocity;
		internal Vector3 acceleration, torque;
		internal bool sleeping;
		public Vector3 angularVelocity;
		public float mass = 1;
		public Vector3 centerOfMass;
		public bool useGravity = true;

		public Vector3 velocity { get { return linearVelocity; } set { linearVelocity = value; sleeping = false; } }

		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z), ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (force.magnitude == 0) return;
			sleeping = false;
			if (mode == ForceMode.Force) acceleration += force / mass;
			else if (mode == ForceMode.Acceleration) acceleration += force;
			else if (mode == ForceMode.Impulse) linearVelocity += force / mass;
			else linearVelocity += force;
		}

		// Adds the force and its torque about the centre of mass.
		public void AddForceAtPosition(Vector3 force, Vector3 position)
		{
			AddForce(force, ForceMode.Force);
			torque += Vector3.Cross(position - transform.TransformPoint(centerOfMass), force);
		}

		/// <summary>
		/// Sets the rotation at once; Unity applies MoveRotation to the body during the next
		/// physics step.
		/// </summary>
		public void MoveRotation(Quaternion rot) { transform.rotation = rot; }
		public void Sleep() { sleeping = true; linearVelocity = angularVelocity = Vector3.zero; }
		public bool IsSleeping() { return sleeping; }

		internal void Integrate(float dt)
		{
			if (!sleeping)
			{
				linearVelocity += (acceleration + (useGravity ? new Vector3(0, -9.81f, 0) : Vector3.zero)) * dt;
				// Divides the torque by mass only; Unity uses the body's inertia tensor.
				angularVelocity += torque / mass * dt;
				transform.position += linearVelocity * dt;
				float speed = angularVelocity.magnitude;
				if (speed > 0) transform.rotation = Quaternion.AngleAxis(speed * dt * 180f / Mathf.PI, angularVelocity) * transform.rotation;
			}
			acceleration = torque = Vector3.zero;
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
		internal virtual void Box(out Vector3 min, out Vector3 max) { min = max = Vector3.zero; }

		internal Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.gameObject.rigidbody) return t.gameObject.rigidbody;
				return null;
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override void Box(out Vector3 min, out Vector3 max)
		{
			Vector3 c = transform.TransformPoint(center), s = Vector3.Scale(transform.lossyScale, size) * 0.5f;
			s = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
			min = c - s;
			max = c + s;
		}
	}

	public struct ContactPoint { public Vector3 point; }

	public class Collision { public ContactPoint[] contacts; }

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		internal Collider collider;
		public Rigidbody rigidbody { get { return collider ? collider.attachedRigidbody : null; } }
	}

	public class Joint : Component
	{
		public Rigidbody connectedBody;
		public Vector3 anchor;
	}

	[RequireComponent(typeof(Rigidbody))]
	public class ConfigurableJoint : Joint
	{
		public ConfigurableJointMotion xMotion = ConfigurableJointMotion.Free, yMotion = ConfigurableJointMotion.Free, zMotion = ConfigurableJointMotion.Free;
		public ConfigurableJointMotion angularXMotion = ConfigurableJointMotion.Free, angularYMotion = ConfigurableJointMotion.Free, angularZMotion = ConfigurableJointMotion.Free;
		public bool configuredInWorldSpace;
	}

	public static class Physics
	{
		internal static HashSet<long> ignored = new HashSet<long>();
		internal static Dictionary<long, Collider[]> touching = new Dictionary<long, Collider[]>();

		static long Key(Collider a, Collider b) { return Math.Min(a.id, b.id) * 1000000L + Math.Max(a.id, b.id); }

		public static void IgnoreCollision(Collider collider1, Collider collider2) { IgnoreCollision(collider1, collider2, true); }
		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore)
		{
			if (ignore) ignored.Add(Key(collider1, collider2));
			else ignored.Remove(Key(collider1, collider2));
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			hitInfo.distance = distance;
			foreach (Collider c in Colliders())
			{
				Vector3 min, max;
				c.Box(out min, out max);
				float near = 0, far = distance;
				bool hit = true;
				for (int i = 0; i < 3 && hit; i++)
				{
					float o = i == 0 ? ray.origin.x : i == 1 ? ray.origin.y : ray.origin.z;
					float d = i == 0 ? ray.direction.x : i == 1 ? ray.direction.y : ray.direction.z;
					float lo = i == 0 ? min.x : i == 1 ? min.y : min.z, hi = i == 0 ? max.x : i == 1 ? max.y : max.z;
					// A ray that starts inside a box hits it at distance 0 here; Unity's raycast
					// does not report colliders that contain the ray's origin.
					if (Math.Abs(d) < 1e-8f) { hit = o >= lo && o <= hi; continue; }
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
					hit = near <= far;
				}
				if (hit && near < hitInfo.distance)
				{
					hitInfo.distance = near;
					hitInfo.point = ray.GetPoint(near);
					hitInfo.collider = c;
				}
			}
			return hitInfo.collider;
		}

		static List<Collider> Colliders()
		{
			List<Collider> list = new List<Collider>();
			// Only box colliders take part in raycasts and overlap tests here; Unity includes
			// every collider type.
			foreach (Object o in Object.FindObjectsOfType(typeof(BoxCollider))) list.Add((Collider)o);
			return list;
		}

		internal static void Step(float dt)
		{
			foreach (Object body in Object.FindObjectsOfType(typeof(Rigidbody))) ((Rigidbody)body).Integrate(dt);

			Dictionary<long, Collider[]> now = new Dictionary<long, Collider[]>();
			List<Collider> colliders = Colliders();
			Vector3[] min = new Vector3[colliders.Count], max = new Vector3[colliders.Count];
			for (int i = 0; i < colliders.Count; i++) colliders[i].Box(out min[i], out max[i]);
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if ((!ra && !rb) || ra == rb || ignored.Contains(Key(a, b))) continue;
					if (min[i].x < max[j].x && min[j].x < max[i].x && min[i].y < max[j].y && min[j].y < max[i].y && min[i].z < max[j].z && min[j].z < max[i].z)
						now[Key(a, b)] = new Collider[] { a, b };
				}
			foreach (KeyValuePair<long, Collider[]> pair in now)
				Contact(pair.Value, touching.ContainsKey(pair.Key) ? "Stay" : "Enter");
			foreach (KeyValuePair<long, Collider[]> pair in touching)
				if (!now.ContainsKey(pair.Key) && pair.Value[0] && pair.Value[1]) Contact(pair.Value, "Exit");
			touching = now;
		}

		static void Contact(Collider[] pair, string phase)
		{
			Collider a = pair[0], b = pair[1];
			if (a.isTrigger || b.isTrigger)
			{
				// No trigger stay message is sent here; Unity sends OnTriggerStay every physics
				// step while the pair overlaps.
				if (phase == "Stay") return;
				Engine.Broadcast(a.gameObject, "OnTrigger" + phase, b);
				Engine.Broadcast(b.gameObject, "OnTrigger" + phase, a);
				return;
			}
			Vector3 amin, amax, bmin, bmax;
			a.Box(out amin, out amax);
			b.Box(out bmin, out bmax);
			Vector3 lo = new Vector3(Math.Max(amin.x, bmin.x), Math.Max(amin.y, bmin.y), Math.Max(amin.z, bmin.z));
			Vector3 hi = new Vector3(Math.Min(amax.x, bmax.x), Math.Min(amax.y, bmax.y), Math.Min(amax.z, bmax.z));
			Collision collision = new Collision();
			// The only contact is the centre of the boxes' overlap; Unity reports the real contact
			// points.
			collision.contacts = new ContactPoint[] { new ContactPoint { point = (lo + hi) * 0.5f } };
			foreach (Collider c in pair)
			{
				Engine.Broadcast(c.gameObject, "OnCollision" + phase, collision);
				Rigidbody body = c.attachedRigidbody;
				if (body && body.gameObject != c.gameObject) Engine.Broadcast(body.gameObject, "OnCollision" + phase, collision);
			}
		}
	}
}
