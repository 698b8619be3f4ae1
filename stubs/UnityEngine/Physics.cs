// Stand-in for the Unity engine: colliders. There is no simulation; the 2D box collider answers OverlapPoint with real geometry on its transform.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class PhysicMaterial : Object
	{
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public PhysicMaterial material { get; set; }
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;
		public Vector3 size { get; set; } = Vector3.one;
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

	public class Collider2D : Behaviour
	{
		static readonly List<WeakReference<Collider2D>> s_All = new List<WeakReference<Collider2D>>();

		public Collider2D()
		{
			lock (s_All) s_All.Add(new WeakReference<Collider2D>(this));
		}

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
}
