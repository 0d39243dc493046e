// Stand-in for the Unity engine's ray casts and layers (plain replacement, not the real engine): a ray
// meets a collider where it crosses the collider's depth inside its XY shape.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public struct RaycastHit {
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public static class Physics {
		public const int DefaultRaycastLayers = ~(1 << 2);

		public static bool Raycast(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) {
			return RaycastAll(ray, maxDistance, layerMask).Length > 0;
		}

		// Nearest first.
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) {
			var hits = new List<RaycastHit>();
			if (Mathf.Abs(ray.direction.z) < 1e-6f) return hits.ToArray();
			foreach (Collider c in Engine.LiveColliders())
				if ((1 << c.gameObject.layer & layerMask) != 0) {
					Collider.Area a = c.Shape();
					float d = (a.z - ray.origin.z) / ray.direction.z;
					Vector3 p = ray.GetPoint(d);
					if (d >= 0 && d <= maxDistance && a.Contains(p))
						hits.Add(new RaycastHit { collider = c, point = p, distance = d });
				}
			return hits.OrderBy(h => h.distance).ToArray();
		}
	}

	public struct LayerMask {
		public static int NameToLayer(string layerName) {
			switch (layerName) {
				case "Default": return 0;
				case "TransparentFX": return 1;
				case "Ignore Raycast": return 2;
				case "Water": return 4;
				case "UI": return 5;
				default: return -1;
			}
		}
	}
}
