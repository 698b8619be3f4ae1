// Stand-in for the Unity engine: Camera (state, and the screen/world conversions as plain math on the camera's transform).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		static readonly List<WeakReference<Camera>> s_Cameras = new List<WeakReference<Camera>>();

		float m_OrthographicSize = 5f;
		Rect m_Rect = new Rect(0f, 0f, 1f, 1f);
		float m_Aspect = -1f;

		public Camera()
		{
			lock (s_Cameras) s_Cameras.Add(new WeakReference<Camera>(this));
		}

		// All live cameras this stand-in knows of, enabled and in an active object (order of creation).
		static List<Camera> Live()
		{
			var result = new List<Camera>();
			lock (s_Cameras)
			{
				for (int i = s_Cameras.Count - 1; i >= 0; i--)
				{
					Camera c;
					if (!s_Cameras[i].TryGetTarget(out c) || c == null) { s_Cameras.RemoveAt(i); continue; }
				}
				foreach (var w in s_Cameras)
				{
					Camera c;
					if (w.TryGetTarget(out c) && c != null && c.enabled && c.gameObject != null && c.gameObject.activeInHierarchy) result.Add(c);
				}
			}
			result.Sort((a, b) => a.depth.CompareTo(b.depth));
			return result;
		}

		// The first enabled camera tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (Camera c in Live())
					if (c.gameObject.tag == "MainCamera") return c;
				return null;
			}
		}

		public bool orthographic { get; set; }
		public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }
		public float fieldOfView { get; set; } = 60f;
		public float depth { get; set; }
		public RenderTexture targetTexture { get; set; }
		public Matrix4x4 projectionMatrix { get; set; } = Matrix4x4.identity;

		// Normalized viewport rect (0..1).
		public Rect rect { get { return m_Rect; } set { m_Rect = value; } }
		public Rect pixelRect
		{
			get { return new Rect(m_Rect.x * Screen.width, m_Rect.y * Screen.height, m_Rect.width * Screen.width, m_Rect.height * Screen.height); }
			set { m_Rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); }
		}
		public float pixelWidth { get { return targetTexture != null ? targetTexture.width : m_Rect.width * Screen.width; } }
		public float pixelHeight { get { return targetTexture != null ? targetTexture.height : m_Rect.height * Screen.height; } }
		public float aspect
		{
			get { return m_Aspect > 0f ? m_Aspect : (pixelHeight > 0f ? pixelWidth / pixelHeight : 1f); }
			set { m_Aspect = value; }
		}

		/// <summary>
		/// In Unity, resetting brings back a projection built from fieldOfView, aspect and the clip
		/// planes; this stub sets the identity instead. The point conversions below never read
		/// projectionMatrix, so setting it changes nothing they return.
		/// </summary>
		public void ResetProjectionMatrix() { projectionMatrix = Matrix4x4.identity; }

		// Half the visible height at a distance along the view direction.
		float HalfHeight(float distance)
		{
			return orthographic ? m_OrthographicSize : (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * distance;
		}

		// Viewport (0..1, z = distance in front of the camera) to world.
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float halfH = HalfHeight(position.z);
			float halfW = halfH * aspect;
			Vector3 local = new Vector3((position.x * 2f - 1f) * halfW, (position.y * 2f - 1f) * halfH, position.z);
			return transform.position + transform.rotation * local;
		}
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float halfH = HalfHeight(local.z);
			float halfW = halfH * aspect;
			if (halfH == 0f || halfW == 0f) return new Vector3(0.5f, 0.5f, local.z);
			return new Vector3(local.x / halfW * 0.5f + 0.5f, local.y / halfH * 0.5f + 0.5f, local.z);
		}
		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			Rect p = pixelRect;
			return new Vector3(p.width != 0f ? (position.x - p.x) / p.width : 0f, p.height != 0f ? (position.y - p.y) / p.height : 0f, position.z);
		}
		public Vector3 ViewportToScreenPoint(Vector3 position)
		{
			Rect p = pixelRect;
			return new Vector3(p.x + position.x * p.width, p.y + position.y * p.height, position.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }
		public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }
	}
}
