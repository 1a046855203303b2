// Stand-in for the Unity engine's physics: rigidbodies moved by velocity under gravity, axis-aligned
// box colliders swept so that fast bodies don't pass through, plain contacts (stop along the struck
// axis, hand that motion on, damped sliding), and the collision and trigger messages. No Unity
// source copied.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		private Vector3 _velocity;
		private bool _isKinematic;

		public float mass = 1;

		/// <summary>A kinematic body has zero velocity.</summary>
		public Vector3 velocity
		{
			get { return _isKinematic ? Vector3.zero : _velocity; }
			set { _velocity = value; }
		}

		public bool isKinematic
		{
			get { return _isKinematic; }
			set { _isKinematic = value; _velocity = Vector3.zero; }
		}

		/// <summary>As ForceMode.Force: the velocity gains force / mass over one physics step.</summary>
		public void AddForce(Vector3 force)
		{
			if (!_isKinematic)
			{
				_velocity += force / mass * Time.fixedDeltaTime;
			}
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;

		internal Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }

		internal virtual Vector3 Extents { get { return Vector3.zero; } }

		/// <summary>
		/// The bounds follow the position only, so they never turn with the rotation as Unity's
		/// colliders do.
		/// </summary>
		internal Vector3 Min(Vector3 offset) { return transform.position + offset - Extents; }
		internal Vector3 Max(Vector3 offset) { return transform.position + offset + Extents; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		internal override Vector3 Extents { get { return size / 2; } }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		/// <summary>
		/// The sphere is treated as a cube with sides twice the radius, unlike Unity's round sphere
		/// collider.
		/// </summary>
		internal override Vector3 Extents { get { return new Vector3(radius, radius, radius); } }
	}

	public class CharacterController : Collider
	{
		public float radius = 0.5f;
		public float height = 2;

		/// <summary>
		/// The character's capsule is likewise a box here.
		/// </summary>
		internal override Vector3 Extents { get { return new Vector3(radius, height / 2, radius); } }

		/// <summary>Moves by speed over this frame's time; plain, without slopes or steps.</summary>
		public bool SimpleMove(Vector3 speed)
		{
			// Here the y speed is kept, nothing applies gravity or collisions, and the call always
			// returns true; Unity's SimpleMove ignores speed along y, applies gravity and returns
			// whether the character is grounded.
			transform.position += speed * Time.deltaTime;
			return true;
		}
	}

	public class Collision
	{
		public Collider collider;
		public Vector3 relativeVelocity;

		public GameObject gameObject { get { return collider.gameObject; } }
	}

	internal static class Physics
	{
		private static readonly Vector3 Gravity = new Vector3(0, -9.81f, 0);
		private const float SubStep = 0.05f;
		private const float HandOnSpeed = 0.5f;
		private const float TouchGap = 0.02f;
		private const float Friction = 0.8f;
		private const float RestSpeed = 0.05f;

		private static HashSet<Tuple<Collider, Collider>> _contacts = new HashSet<Tuple<Collider, Collider>>();
		private static HashSet<Tuple<Collider, Collider>> _triggers = new HashSet<Tuple<Collider, Collider>>();

		internal static void Reset()
		{
			_contacts.Clear();
			_triggers.Clear();
		}

		private static bool Overlap(Collider a, Vector3 offset, Collider b, float gap)
		{
			Vector3 aMin = a.Min(offset), aMax = a.Max(offset), bMin = b.Min(Vector3.zero), bMax = b.Max(Vector3.zero);
			return aMin.x < bMax.x + gap && aMax.x > bMin.x - gap && aMin.y < bMax.y + gap && aMax.y > bMin.y - gap && aMin.z < bMax.z + gap && aMax.z > bMin.z - gap;
		}

		private static Tuple<Collider, Collider> Pair(Collider a, Collider b)
		{
			return a.id < b.id ? Tuple.Create(a, b) : Tuple.Create(b, a);
		}

		internal static void Step(float dt)
		{
			List<Component> components = Host.ActiveObjects().SelectMany(go => go.components).ToList();
			List<Collider> colliders = components.OfType<Collider>().ToList();
			HashSet<Tuple<Collider, Collider>> hits = new HashSet<Tuple<Collider, Collider>>();
			HashSet<Tuple<Collider, Collider>> triggers = new HashSet<Tuple<Collider, Collider>>();
			HashSet<Tuple<Collider, Collider>> touched = new HashSet<Tuple<Collider, Collider>>();

			foreach (Rigidbody body in components.OfType<Rigidbody>().Where(b => !b.isKinematic))
			{
				body.velocity += Gravity * dt;
				Collider own = body.GetComponent<Collider>();
				if (own == null)
				{
					body.transform.position += body.velocity * dt;
					continue;
				}
				List<Collider> others = colliders.Where(c => c.gameObject != body.gameObject && !c.destroyed).ToList();
				List<Collider> blockers = others.Where(c => !c.isTrigger && !own.isTrigger && !Overlap(own, Vector3.zero, c, 0)).ToList();
				Vector3 offset = Vector3.zero;
				float remaining = dt;
				for (int guard = 0; remaining > 1e-6f && guard < 5000; guard++)
				{
					int steps = Math.Max(1, (int)Math.Ceiling((body.velocity * remaining).magnitude / SubStep));
					Vector3 next = offset + body.velocity * (remaining / steps);
					Collider hit = blockers.FirstOrDefault(c => Overlap(own, next, c, 0));
					foreach (Collider t in others.Where(c => (c.isTrigger || own.isTrigger) && Overlap(own, next, c, 0)))
					{
						triggers.Add(Pair(own, t));
					}
					if (hit == null)
					{
						offset = next;
						remaining -= remaining / steps;
						continue;
					}
					Vector3 was = body.velocity;
					if (!Contact(body, own, hit, offset, next, hits, touched))
					{
						break;
					}
					if (hit.isTrigger || !hit.gameObject.activeInHierarchy)
					{
						blockers.Remove(hit);
					}
					else if (body.velocity == was)
					{
						break;
					}
				}
				body.transform.position += offset;
			}

			foreach (Collider a in colliders.Where(c => c.attachedRigidbody != null))
			{
				foreach (Collider b in colliders.Where(c => c != a && c.gameObject != a.gameObject && (a.isTrigger || c.isTrigger) && Overlap(a, Vector3.zero, c, 0)))
				{
					triggers.Add(Pair(a, b));
				}
			}

			hits.UnionWith(_contacts.Where(p => Alive(p) && Overlap(p.Item1, Vector3.zero, p.Item2, TouchGap)));
			_contacts = hits;

			HashSet<Tuple<Collider, Collider>> previous = _triggers;
			_triggers = triggers;
			foreach (Tuple<Collider, Collider> pair in triggers.Where(p => !previous.Contains(p)))
			{
				Host.SendToObject(pair.Item1.gameObject, "OnTriggerEnter", pair.Item2);
				Host.SendToObject(pair.Item2.gameObject, "OnTriggerEnter", pair.Item1);
			}
			foreach (Tuple<Collider, Collider> pair in previous.Where(p => !triggers.Contains(p) && Alive(p)))
			{
				Host.SendToObject(pair.Item1.gameObject, "OnTriggerExit", pair.Item2);
				Host.SendToObject(pair.Item2.gameObject, "OnTriggerExit", pair.Item1);
			}
		}

		/// <summary>
		/// The mover stops along the axis it struck on and hands that motion on to a body it struck;
		/// on what it rests on, sliding is damped. Returns whether the mover goes on this step: not
		/// when a collision script set its velocity.
		/// </summary>
		private static bool Contact(Rigidbody body, Collider own, Collider hit, Vector3 from, Vector3 to, HashSet<Tuple<Collider, Collider>> hits, HashSet<Tuple<Collider, Collider>> touched)
		{
			Rigidbody struck = hit.attachedRigidbody;
			Vector3 before = body.velocity;
			Vector3 relative = before - (struck != null ? struck.velocity : Vector3.zero);
			int axis = 0;
			float least = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				float depth = Math.Min(own.Max(to)[i], hit.Max(Vector3.zero)[i]) - Math.Max(own.Min(to)[i], hit.Min(Vector3.zero)[i]);
				bool apart = own.Max(from)[i] <= hit.Min(Vector3.zero)[i] || own.Min(from)[i] >= hit.Max(Vector3.zero)[i];
				if (apart && depth < least)
				{
					axis = i;
					least = depth;
				}
			}
			Vector3 given = Vector3.zero;
			if (struck != null && !struck.isKinematic && Math.Abs(before[axis]) > HandOnSpeed)
			{
				given[axis] = before[axis] * body.mass / struck.mass;
				struck.velocity += given;
			}
			Vector3 after = before;
			after[axis] = 0;
			if (axis == 1 && before.y < 0)
			{
				after = new Vector3(after.x, 0, after.z) * Friction;
				after = after.magnitude < RestSpeed ? Vector3.zero : after;
			}
			body.velocity = after;
			Tuple<Collider, Collider> pair = Pair(own, hit);
			hits.Add(pair);
			if (!_contacts.Contains(pair) && touched.Add(pair))
			{
				SendCollision(own, hit, relative);
				SendCollision(hit, own, relative);
			}
			if (hit.isTrigger || !hit.gameObject.activeInHierarchy)
			{
				// The contact broke what was struck (it became a trigger or went away): it never stopped the mover.
				hits.Remove(pair);
				if (struck != null)
				{
					struck.velocity -= given;
				}
				if (body.velocity == after)
				{
					body.velocity = before;
				}
				return true;
			}
			return body.velocity == after;
		}

		private static bool Alive(Tuple<Collider, Collider> pair)
		{
			return pair.Item1 != null && pair.Item2 != null && pair.Item1.gameObject.activeInHierarchy && pair.Item2.gameObject.activeInHierarchy;
		}

		private static void SendCollision(Collider to, Collider other, Vector3 relative)
		{
			if (to != null && other != null)
			{
				// Only the enter message is sent for collisions, and triggers get enter and exit;
				// Unity also sends OnCollisionStay, OnCollisionExit and OnTriggerStay.
				Host.SendToObject(to.gameObject, "OnCollisionEnter", new Collision { collider = other, relativeVelocity = relative });
			}
		}
	}
}
