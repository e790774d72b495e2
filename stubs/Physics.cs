// Stand-in for UnityEngine's physics queries (Physics.Raycast, Ray, RaycastHit, LayerMask). Only rays straight
// down from a camera are modelled: a ray hits the highest enabled BoxCollider, on an active object in the
// mask, whose box (position + center, size scaled by the hierarchy) holds the ray's x and z.
namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin, direction;

		/// <summary>
		/// The direction is stored as given. Unity's Ray constructor normalizes it, so a direction
		/// of (0, -5, 0) reads back here as (0, -5, 0) rather than (0, -1, 0).
		/// </summary>
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }

		public override string ToString() { return "Origin: " + origin + ", Dir: " + direction; }
	}

	public struct RaycastHit
	{
		Collider _collider;

		public Collider collider { get { return _collider; } internal set { _collider = value; } }
		public Transform transform { get { return (object)_collider == null ? null : _collider.transform; } }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = new RaycastHit();
			BoxCollider best = null;
			float bestTop = float.NegativeInfinity;
			foreach (GameObject go in Engine.objects)
			{
				if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
				foreach (Component c in go.components)
				{
					BoxCollider box = c as BoxCollider;
					if ((object)box == null || !box.enabled) continue;
					Vector3 s = go._transform.ScaleProduct();
					Vector3 centre = go._transform.position + box.center;
					float hx = System.Math.Abs(box.size.x * s.x) * 0.5f, hy = System.Math.Abs(box.size.y * s.y) * 0.5f, hz = System.Math.Abs(box.size.z * s.z) * 0.5f;
					if (System.Math.Abs(ray.origin.x - centre.x) > hx || System.Math.Abs(ray.origin.z - centre.z) > hz) continue;
					float top = centre.y + hy;
					// A box whose top is above the ray origin still counts, even one lying wholly
					// above it, and the distance is then clamped to 0. A Unity ray cast downward
					// misses colliders above its origin and colliders it starts inside.
					if (ray.origin.y - top > maxDistance || top <= bestTop) continue;
					best = box;
					bestTop = top;
				}
			}
			if ((object)best == null) return false;
			hitInfo.collider = best;
			hitInfo.point = new Vector3(ray.origin.x, bestTop, ray.origin.z);
			hitInfo.distance = System.Math.Max(0f, ray.origin.y - bestTop);
			return true;
		}
	}

	public struct LayerMask
	{
		static readonly string[] names = new string[32];

		static LayerMask()
		{
			names[0] = "Default"; names[1] = "TransparentFX"; names[2] = "Ignore Raycast"; names[4] = "Water"; names[5] = "UI";
			names[8] = "CardLayer"; names[9] = "SmallScreenHandLayer"; names[10] = "FreeAgentHandLayer";
			names[11] = "FreeAgentHandCardsLayer"; names[12] = "FreeAgentBuyDeckLayer"; names[13] = "FreeAgentBuyDeckCardsLayer";
			names[14] = "ManualPages";
		}

		int mask;

		public int value { get { return mask; } set { mask = value; } }

		public static implicit operator int(LayerMask m) { return m.mask; }
		public static implicit operator LayerMask(int i) { return new LayerMask { mask = i }; }

		public static int NameToLayer(string layerName)
		{
			for (int i = 0; i < names.Length; i++) if (names[i] != null && names[i] == layerName) return i;
			return -1;
		}

		public static string LayerToName(int layer) { return layer >= 0 && layer < 32 ? names[layer] ?? "" : ""; }

		// Unknown names add nothing.
		public static int GetMask(params string[] layerNames)
		{
			int m = 0;
			foreach (string n in layerNames)
			{
				int l = NameToLayer(n);
				if (l >= 0) m |= 1 << l;
			}
			return m;
		}
	}
}
