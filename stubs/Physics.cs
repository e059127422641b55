// Stand-in for the Unity engine (not rebuilt): colliders with axis-aligned bounds, a character controller that
// moves and stands on floors, trigger enter/exit, and line, ray and sphere tests against those bounds.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public struct Bounds {
		public Vector3 center, extents;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
		public Vector3 size { get { return extents * 2; } }
		public bool Contains(Vector3 p) {
			return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
		}
		public bool Intersects(Bounds b) {
			return min.x <= b.max.x && max.x >= b.min.x && min.y <= b.max.y && max.y >= b.min.y && min.z <= b.max.z && max.z >= b.min.z;
		}
		// Distance along the ray to the box, or -1.
		internal float Enter(Vector3 origin, Vector3 dir) {
			float tmin = 0, tmax = float.MaxValue;
			for (int i = 0; i < 3; i++) {
				if (Math.Abs(dir[i]) < 1e-8f) { if (origin[i] < min[i] || origin[i] > max[i]) return -1; continue; }
				float a = (min[i] - origin[i]) / dir[i], b = (max[i] - origin[i]) / dir[i];
				tmin = Math.Max(tmin, Math.Min(a, b)); tmax = Math.Min(tmax, Math.Max(a, b));
			}
			return tmin <= tmax ? tmin : -1;
		}
	}

	public class Collider : Component {
		public bool enabled = true, isTrigger;
		public Rigidbody attachedRigidbody {
			get { for (Transform t = transform; t != null; t = t.parent) { Rigidbody r = t.GetComponent<Rigidbody>(); if (r) return r; } return null; }
		}
		protected virtual Vector3 LocalSize { get { return Vector3.one; } }
		public Vector3 center;
		public Bounds bounds {
			get {
				Vector3 s = transform.lossyScale, e = Vector3.Scale(LocalSize, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z))) * 0.5f;
				Quaternion r = transform.rotation;
				Vector3 ax = r * Vector3.right, ay = r * Vector3.up, az = r * Vector3.forward, w = Vector3.zero;
				for (int i = 0; i < 3; i++) w[i] = Math.Abs(ax[i]) * e.x + Math.Abs(ay[i]) * e.y + Math.Abs(az[i]) * e.z;
				return new Bounds { center = transform.TransformPoint(center), extents = w };
			}
		}
		internal bool Solid { get { return enabled && !isTrigger && gameObject.active; } }
	}
	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;
		protected override Vector3 LocalSize { get { return size; } }
	}
	public class SphereCollider : Collider {
		public float radius = 0.5f;
		protected override Vector3 LocalSize { get { return Vector3.one * radius * 2; } }
	}
	public class CapsuleCollider : Collider {
		public float radius = 0.5f, height = 2;
		protected override Vector3 LocalSize { get { return new Vector3(radius * 2, Math.Max(height, radius * 2), radius * 2); } }
	}
	public class MeshCollider : Collider {
		public Vector3 size = Vector3.one;
		protected override Vector3 LocalSize { get { return size; } }
	}

	public class ControllerColliderHit {
		public Collider collider;
		public Vector3 moveDirection;
	}

	public class CharacterController : Collider {
		public float radius = 0.5f, height = 2, stepOffset = 0.3f;
		public bool isGrounded;
		protected override Vector3 LocalSize { get { return new Vector3(radius * 2, height, radius * 2); } }
		// Moves by the motion; a solid collider below, whose top is at most a step above the controller's
		// foot, stops the fall and grounds the controller.
		public int Move(Vector3 motion) {
			Vector3 start = transform.position;
			float startBottom = bounds.min.y;
			transform.position = start + motion;
			isGrounded = false;
			Bounds me = bounds;
			foreach (Collider c in Physics.Colliders()) {
				if (c == this || !c.Solid || c.transform.IsChildOf(transform)) continue;
				Bounds b = c.bounds;
				bool over = me.min.x < b.max.x && me.max.x > b.min.x && me.min.z < b.max.z && me.max.z > b.min.z;
				// A body too tall to step on, met while moving sideways, is reported (not blocked).
				if (over && startBottom < b.max.y - stepOffset && me.max.y > b.min.y && (motion.x != 0 || motion.z != 0))
					gameObject.SendMessage("OnControllerColliderHit", new ControllerColliderHit { collider = c, moveDirection = motion.normalized });
				if (!over || motion.y > 0 || me.min.y > b.max.y + 0.01f || startBottom < b.max.y - stepOffset) continue;
				Vector3 p = transform.position;
				p.y += b.max.y - me.min.y;
				transform.position = p;
				me = bounds;
				isGrounded = true;
				ControllerColliderHit hit = new ControllerColliderHit { collider = c, moveDirection = motion.normalized };
				gameObject.SendMessage("OnControllerColliderHit", hit);
			}
			// Unity returns CollisionFlags, in which Below is 4; this stub returns only that or 0
			// and never reports Sides (1) or Above (2).
			return isGrounded ? 4 : 0;
		}
	}

	public struct RaycastHit {
		public Collider collider;
		public Vector3 point;
	}

	public static class Physics {
		// The pairs in contact, with the tags they had when they met.
		static Dictionary<(Collider, Collider), string> touching = new Dictionary<(Collider, Collider), string>();
		internal static void Reset() { touching.Clear(); }
		static string Tags((Collider, Collider) pair) { return pair.Item1.tag + "|" + pair.Item2.tag; }
		internal static List<Collider> Colliders() {
			List<Collider> all = new List<Collider>();
			foreach (GameObject go in Engine.objects)
				if (go.active) foreach (Component c in go.components) if (c is Collider col && !col.destroyed && col.enabled) all.Add(col);
			return all;
		}
		static bool Moves(Collider c) { return c is CharacterController || c.attachedRigidbody; }
		static void Tell(Collider to, string message, Collider other) {
			to.gameObject.SendMessage(message, other);
			Rigidbody r = to.attachedRigidbody;
			if (r && r.gameObject != to.gameObject) r.gameObject.SendMessage(message, other);
		}
		// Moves rigidbodies by their velocity, then sends OnTriggerEnter/Exit for triggers that a controller
		// or rigidbody started or stopped overlapping. Bones are not animated here, so a part whose tag
		// changes while in contact (a weapon armed for a swing) meets what it touches anew, as its swing would.
		internal static void Step() {
			foreach (GameObject go in Engine.objects.ToArray()) {
				Rigidbody r = go.active ? go.rigidbody : null;
				// Unlike a Unity rigidbody, a body here moves only by its velocity: no gravity,
				// drag or collision response is applied.
				if (r && !r.isKinematic) go.transform.position += r.velocity * Time.deltaTime;
			}
			List<Collider> all = Colliders();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			foreach (Collider a in all)
				foreach (Collider b in all) {
					if (a == b || !a.isTrigger || !(Moves(b) || Moves(a)) || (b.isTrigger && b.GetInstanceID() < a.GetInstanceID())) continue;
					if (a.transform.root == b.transform.root && a.attachedRigidbody == b.attachedRigidbody && Moves(a) == Moves(b)) continue;
					if (a.bounds.Intersects(b.bounds)) now.Add((a, b));
				}
			Dictionary<(Collider, Collider), string> met = new Dictionary<(Collider, Collider), string>();
			foreach (var pair in now) {
				met[pair] = Tags(pair);
				if (touching.TryGetValue(pair, out string tags) && tags == met[pair]) continue;
				if (pair.Item1 && pair.Item2) { Tell(pair.Item1, "OnTriggerEnter", pair.Item2); Tell(pair.Item2, "OnTriggerEnter", pair.Item1); }
			}
			foreach (var pair in touching.Keys)
				if (!now.Contains(pair) && pair.Item1 && pair.Item2 && pair.Item1.gameObject.active && pair.Item2.gameObject.active) {
					Tell(pair.Item1, "OnTriggerExit", pair.Item2); Tell(pair.Item2, "OnTriggerExit", pair.Item1);
				}
			touching = met;
		}

		static bool Cast(Vector3 origin, Vector3 dir, float distance, out RaycastHit hit) {
			hit = default(RaycastHit);
			float best = float.MaxValue;
			foreach (Collider c in Colliders()) {
				// Triggers never count here, though Unity's default query setting lets casts hit
				// them, and each collider is tested as its world-aligned box rather than its real
				// shape.
				if (!c.Solid) continue;
				Bounds b = c.bounds;
				if (b.Contains(origin)) continue;
				float t = b.Enter(origin, dir);
				if (t >= 0 && t <= distance && t < best) { best = t; hit = new RaycastHit { collider = c, point = origin + dir * t }; }
			}
			return hit.collider != null;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) {
			return Cast(origin, direction.normalized, distance, out hitInfo);
		}
		public static bool Linecast(Vector3 start, Vector3 end) {
			return Cast(start, (end - start).normalized, (end - start).magnitude, out RaycastHit h);
		}
		public static bool CheckSphere(Vector3 position, float radius) {
			// A box around the sphere is tested, so near its corners this finds overlaps that
			// Unity's true sphere test would not; triggers are skipped, which Unity by default
			// counts.
			Bounds s = new Bounds(position, Vector3.one * radius * 2);
			foreach (Collider c in Colliders()) if (c.Solid && c.bounds.Intersects(s)) return true;
			return false;
		}
	}
}
