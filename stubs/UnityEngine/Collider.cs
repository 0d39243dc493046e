// Stand-in for the Unity engine's colliders (plain replacement, not the real engine): boxes and capsules
// placed in the world by their transform and compared in the XY plane.
using System;

namespace UnityEngine {

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;

		// The world rectangle of a box, or the circle of a capsule seen along z (min is then its centre).
		internal struct Area {
			internal Vector2 min, max;
			internal float r, z;

			internal bool Contains(Vector2 p) {
				return r > 0 ? (p - min).sqrMagnitude < r * r : p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y;
			}

			internal static bool Overlap(Area a, Area b) {
				if (a.r > 0 && b.r > 0) return (a.min - b.min).sqrMagnitude < (a.r + b.r) * (a.r + b.r);
				if (a.r > 0) return Overlap(b, a);
				if (b.r > 0) return (b.min - new Vector2(Mathf.Clamp(b.min.x, a.min.x, a.max.x), Mathf.Clamp(b.min.y, a.min.y, a.max.y))).sqrMagnitude < b.r * b.r;
				return a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y;
			}
		}

		internal virtual Area Shape() {
			Vector3 p = transform.position;
			return new Area { min = p, max = p, z = p.z };
		}
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override Area Shape() {
			var a = new Area { min = new Vector2(float.MaxValue, float.MaxValue), max = new Vector2(float.MinValue, float.MinValue) };
			a.z = transform.TransformPoint(center).z;
			for (int i = 0; i < 4; i++) {
				Vector3 p = transform.TransformPoint(center + new Vector3((i & 1) == 0 ? -size.x / 2 : size.x / 2, i < 2 ? -size.y / 2 : size.y / 2, 0));
				a.min = new Vector2(Math.Min(a.min.x, p.x), Math.Min(a.min.y, p.y));
				a.max = new Vector2(Math.Max(a.max.x, p.x), Math.Max(a.max.y, p.y));
			}
			return a;
		}
	}

	public class CapsuleCollider : Collider {
		public float radius = 0.5f;

		internal override Area Shape() {
			Vector3 p = transform.position, s = transform.lossyScale;
			return new Area { min = p, max = p, z = p.z, r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)) };
		}
	}
}
