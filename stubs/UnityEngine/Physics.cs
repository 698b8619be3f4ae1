// Stand-in for the Unity engine: colliders, rigidbodies and the physics queries. There is no simulation; the 2D colliders answer OverlapPoint with real geometry on their transform.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; set; }
		public Vector2 textureCoord { get; set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
	}

	public struct RaycastHit2D
	{
		public Vector2 point { get; set; }
		public Vector2 normal { get; set; }
		public float distance { get; set; }
		public float fraction { get; set; }
		public Collider2D collider { get; set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public Rigidbody2D rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public class PhysicMaterial : Object
	{
		public float bounciness { get; set; }
		public float dynamicFriction { get; set; } = 0.6f;
		public float staticFriction { get; set; } = 0.6f;
	}

	public class PhysicsMaterial2D : Object
	{
		public float bounciness { get; set; }
		public float friction { get; set; } = 0.4f;
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public PhysicMaterial material { get; set; }
		public PhysicMaterial sharedMaterial { get; set; }
		public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		public Vector3 ClosestPointOnBounds(Vector3 position)
		{
			Bounds b = bounds;
			return Vector3.Max(b.min, Vector3.Min(b.max, position));
		}
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { hitInfo = new RaycastHit(); return false; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;
		public Vector3 size { get; set; } = Vector3.one;
		public Vector3 extents { get { return size * 0.5f; } set { size = value * 2f; } }
		public override Bounds bounds
		{
			get
			{
				Matrix4x4 m = transform.localToWorldMatrix;
				Vector3 e = size * 0.5f;
				Bounds b = new Bounds(m.MultiplyPoint3x4(center), Vector3.zero);
				for (int i = 0; i < 8; i++)
					b.Encapsulate(m.MultiplyPoint3x4(center + new Vector3((i & 1) != 0 ? e.x : -e.x, (i & 2) != 0 ? e.y : -e.y, (i & 4) != 0 ? e.z : -e.z)));
				return b;
			}
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;
		public float radius { get; set; } = 0.5f;
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		public int direction { get; set; } = 1;
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh { get; set; }
		public bool convex { get; set; }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public float mass { get; set; } = 1f;
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public bool useGravity { get; set; } = true;
		public bool isKinematic { get; set; }
		public bool detectCollisions { get; set; } = true;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		public void AddForce(Vector3 force) { }
		public void AddForce(Vector3 force, ForceMode mode) { }
		public void AddTorque(Vector3 torque) { }
		public void MovePosition(Vector3 position) { transform.position = position; }
		public void MoveRotation(Quaternion rot) { transform.rotation = rot; }
		public void Sleep() { }
		public void WakeUp() { }
		public bool IsSleeping() { return false; }
	}

	public class Collider2D : Behaviour
	{
		static readonly List<WeakReference<Collider2D>> s_All = new List<WeakReference<Collider2D>>();

		public Collider2D()
		{
			lock (s_All) s_All.Add(new WeakReference<Collider2D>(this));
		}

		internal static List<Collider2D> Live()
		{
			var result = new List<Collider2D>();
			lock (s_All)
			{
				for (int i = s_All.Count - 1; i >= 0; i--)
				{
					Collider2D c;
					if (!s_All[i].TryGetTarget(out c) || c == null) s_All.RemoveAt(i);
					else if (c.Simulated) result.Add(c);
				}
			}
			result.Reverse();
			return result;
		}

		public bool isTrigger { get; set; }
		public PhysicsMaterial2D sharedMaterial { get; set; }
		public Rigidbody2D attachedRigidbody { get { return GetComponent<Rigidbody2D>(); } }
		public int shapeCount { get { return 1; } }
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		// In the physics world only when enabled and in an active object.
		internal bool Simulated { get { return enabled && gameObject != null && gameObject.activeInHierarchy; } }

		// The world point in this collider's local space (z is taken at the collider's own depth).
		internal Vector2 ToLocal(Vector2 point)
		{
			Matrix4x4 m = transform.localToWorldMatrix;
			Vector3 local = m.inverse.MultiplyPoint3x4(new Vector3(point.x, point.y, transform.position.z));
			return new Vector2(local.x, local.y);
		}

		internal virtual bool ContainsLocal(Vector2 local) { return false; }

		public bool OverlapPoint(Vector2 point)
		{
			if (!Simulated) return false;
			return ContainsLocal(ToLocal(point));
		}

		public bool OverlapPoint(Vector3 point) { return OverlapPoint(new Vector2(point.x, point.y)); }

		public bool IsTouching(Collider2D collider)
		{
			if (collider == null) return false;
			Bounds a = bounds, b = collider.bounds;
			return a.min.x <= b.max.x && a.max.x >= b.min.x && a.min.y <= b.max.y && a.max.y >= b.min.y;
		}
		public bool IsTouchingLayers() { return false; }
		public bool IsTouchingLayers(int layerMask) { return false; }
	}

	public sealed class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = Vector2.one;
		// Unity 4 calls the offset "center"; later versions call it "offset". Both are kept the same.
		public Vector2 center { get; set; } = Vector2.zero;
		public Vector2 offset { get { return center; } set { center = value; } }

		internal override bool ContainsLocal(Vector2 local)
		{
			Vector2 d = local - center;
			return Math.Abs(d.x) <= Math.Abs(size.x) * 0.5f && Math.Abs(d.y) <= Math.Abs(size.y) * 0.5f;
		}

		public override Bounds bounds
		{
			get
			{
				Matrix4x4 m = transform.localToWorldMatrix;
				Vector2 e = size * 0.5f;
				Bounds b = new Bounds(m.MultiplyPoint3x4(center), Vector3.zero);
				for (int i = 0; i < 4; i++)
					b.Encapsulate(m.MultiplyPoint3x4(new Vector3(center.x + ((i & 1) != 0 ? e.x : -e.x), center.y + ((i & 2) != 0 ? e.y : -e.y), 0f)));
				return b;
			}
		}
	}

	public sealed class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;
		public Vector2 center { get; set; } = Vector2.zero;
		public Vector2 offset { get { return center; } set { center = value; } }

		internal override bool ContainsLocal(Vector2 local) { return (local - center).sqrMagnitude <= radius * radius; }

		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
				return new Bounds(transform.localToWorldMatrix.MultiplyPoint3x4(center), new Vector3(r * 2f, r * 2f, 0f));
			}
		}
	}

	public sealed class PolygonCollider2D : Collider2D
	{
		public Vector2[] points { get; set; } = new Vector2[0];
		public int pathCount { get { return 1; } }
		public Vector2[] GetPath(int index) { return points; }
		public void SetPath(int index, Vector2[] points) { this.points = points; }

		internal override bool ContainsLocal(Vector2 p)
		{
			Vector2[] v = points;
			if (v == null || v.Length < 3) return false;
			bool inside = false;
			for (int i = 0, j = v.Length - 1; i < v.Length; j = i++)
			{
				if ((v[i].y > p.y) != (v[j].y > p.y) && p.x < (v[j].x - v[i].x) * (p.y - v[i].y) / (v[j].y - v[i].y) + v[i].x)
					inside = !inside;
			}
			return inside;
		}
	}

	public sealed class Rigidbody2D : Component
	{
		public Vector2 velocity { get; set; }
		public float angularVelocity { get; set; }
		public float mass { get; set; } = 1f;
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public float gravityScale { get; set; } = 1f;
		public bool isKinematic { get; set; }
		public bool fixedAngle { get; set; }
		public bool simulated { get; set; } = true;
		public Vector2 position { get { return transform.position; } set { transform.position = new Vector3(value.x, value.y, transform.position.z); } }
		public float rotation { get { return transform.eulerAngles.z; } set { transform.eulerAngles = new Vector3(0f, 0f, value); } }
		public void AddForce(Vector2 force) { }
		public void AddForce(Vector2 force, ForceMode2D mode) { }
		public void AddTorque(float torque) { }
		public void MovePosition(Vector2 position) { this.position = position; }
		public void MoveRotation(float angle) { rotation = angle; }
		public void Sleep() { }
		public void WakeUp() { }
		public bool IsSleeping() { return false; }
		public bool IsAwake() { return true; }
	}

	public static class Physics
	{
		public const int kIgnoreRaycastLayer = 4;
		public const int kDefaultRaycastLayers = -5;
		public const int kAllLayers = -1;
		public const int IgnoreRaycastLayer = 4;
		public const int DefaultRaycastLayers = -5;
		public const int AllLayers = -1;

		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

		// No 3D physics world: every cast misses.
		public static bool Raycast(Ray ray) { return false; }
		public static bool Raycast(Ray ray, float distance) { return false; }
		public static bool Raycast(Ray ray, float distance, int layerMask) { return false; }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = new RaycastHit(); return false; }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { hitInfo = new RaycastHit(); return false; }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask) { hitInfo = new RaycastHit(); return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction) { return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance) { return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask) { return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) { hitInfo = new RaycastHit(); return false; }
		public static RaycastHit[] RaycastAll(Ray ray) { return new RaycastHit[0]; }
		public static RaycastHit[] RaycastAll(Ray ray, float distance) { return new RaycastHit[0]; }
		public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask) { return new RaycastHit[0]; }
		public static Collider[] OverlapSphere(Vector3 position, float radius) { return new Collider[0]; }
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) { return new Collider[0]; }
		public static void IgnoreCollision(Collider collider1, Collider collider2) { }
		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore) { }
		public static void IgnoreLayerCollision(int layer1, int layer2) { }
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore) { }
	}

	// Point and area queries over the live 2D colliders; casts miss (no shapes are swept).
	public static class Physics2D
	{
		public const int IgnoreRaycastLayer = 4;
		public const int DefaultRaycastLayers = -5;
		public const int AllLayers = -1;

		public static Vector2 gravity { get; set; } = new Vector2(0f, -9.81f);
		public static bool queriesHitTriggers { get; set; } = true;
		public static bool raycastsHitTriggers { get { return queriesHitTriggers; } set { queriesHitTriggers = value; } }

		static bool InLayers(Collider2D c, int layerMask) { return (layerMask & (1 << c.gameObject.layer)) != 0; }

		public static Collider2D OverlapPoint(Vector2 point) { return OverlapPoint(point, DefaultRaycastLayers); }
		public static Collider2D OverlapPoint(Vector2 point, int layerMask)
		{
			Collider2D[] all = OverlapPointAll(point, layerMask);
			return all.Length > 0 ? all[0] : null;
		}
		public static Collider2D[] OverlapPointAll(Vector2 point) { return OverlapPointAll(point, DefaultRaycastLayers); }
		public static Collider2D[] OverlapPointAll(Vector2 point, int layerMask)
		{
			var hits = new List<Collider2D>();
			foreach (Collider2D c in Collider2D.Live())
				if (InLayers(c, layerMask) && (queriesHitTriggers || !c.isTrigger) && c.OverlapPoint(point)) hits.Add(c);
			return hits.ToArray();
		}
		public static Collider2D OverlapArea(Vector2 pointA, Vector2 pointB) { return OverlapArea(pointA, pointB, DefaultRaycastLayers); }
		public static Collider2D OverlapArea(Vector2 pointA, Vector2 pointB, int layerMask)
		{
			Vector2 min = Vector2.Min(pointA, pointB), max = Vector2.Max(pointA, pointB);
			foreach (Collider2D c in Collider2D.Live())
			{
				if (!InLayers(c, layerMask)) continue;
				Bounds b = c.bounds;
				if (b.min.x <= max.x && b.max.x >= min.x && b.min.y <= max.y && b.max.y >= min.y) return c;
			}
			return null;
		}
		public static Collider2D OverlapCircle(Vector2 point, float radius) { return OverlapCircle(point, radius, DefaultRaycastLayers); }
		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
		{
			return OverlapArea(point - new Vector2(radius, radius), point + new Vector2(radius, radius), layerMask);
		}
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) { return new RaycastHit2D(); }
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) { return new RaycastHit2D(); }
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) { return new RaycastHit2D(); }
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction) { return new RaycastHit2D[0]; }
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask) { return new RaycastHit2D[0]; }

		// A ray along the view axis hits what lies under its start point (how a 2D UI pick works).
		public static RaycastHit2D GetRayIntersection(Ray ray) { return GetRayIntersection(ray, float.PositiveInfinity, DefaultRaycastLayers); }
		public static RaycastHit2D GetRayIntersection(Ray ray, float distance) { return GetRayIntersection(ray, distance, DefaultRaycastLayers); }
		public static RaycastHit2D GetRayIntersection(Ray ray, float distance, int layerMask)
		{
			Vector2 p = new Vector2(ray.origin.x, ray.origin.y);
			Collider2D c = OverlapPoint(p, layerMask);
			RaycastHit2D hit = new RaycastHit2D();
			if (c != null) { hit.collider = c; hit.point = p; hit.normal = new Vector2(0f, 0f); }
			return hit;
		}
		public static RaycastHit2D[] GetRayIntersectionAll(Ray ray) { return GetRayIntersectionAll(ray, float.PositiveInfinity, DefaultRaycastLayers); }
		public static RaycastHit2D[] GetRayIntersectionAll(Ray ray, float distance) { return GetRayIntersectionAll(ray, distance, DefaultRaycastLayers); }
		public static RaycastHit2D[] GetRayIntersectionAll(Ray ray, float distance, int layerMask)
		{
			Vector2 p = new Vector2(ray.origin.x, ray.origin.y);
			Collider2D[] cs = OverlapPointAll(p, layerMask);
			RaycastHit2D[] hits = new RaycastHit2D[cs.Length];
			for (int i = 0; i < cs.Length; i++) { hits[i].collider = cs[i]; hits[i].point = p; }
			return hits;
		}
		public static void IgnoreCollision(Collider2D collider1, Collider2D collider2) { }
		public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore) { }
		public static void IgnoreLayerCollision(int layer1, int layer2) { }
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore) { }
	}

	public class Collision
	{
		public Collider collider { get; set; }
		public Vector3 relativeVelocity { get; set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
	}

	public class Collision2D
	{
		public Collider2D collider { get; set; }
		public Vector2 relativeVelocity { get; set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
	}
}
