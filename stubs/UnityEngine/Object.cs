// Stand-in for the Unity engine: Object (names, instance ids, destroyed-is-null, Destroy, Instantiate, Find).
using System;
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine
{
	public class Object
	{
		static int s_NextInstanceID;

		int m_InstanceID;
		string m_Name = "";
		// Set once the object is destroyed; from then on it compares equal to null.
		internal bool m_Destroyed;
		// Set when Destroy has been asked for and not yet applied.
		internal bool m_DestroyRequested;
		// Set while its OnDisable/OnDestroy run, so that a second Destroy does nothing.
		internal bool m_Dying;

		public Object()
		{
			m_InstanceID = Interlocked.Increment(ref s_NextInstanceID);
		}

		internal void AssignNewInstanceID()
		{
			m_InstanceID = Interlocked.Increment(ref s_NextInstanceID);
			m_Destroyed = false;
			m_DestroyRequested = false;
			m_Dying = false;
		}

		public string name
		{
			get { return GetNameInternal(); }
			set { SetNameInternal(value); }
		}

		internal virtual string GetNameInternal() { return m_Name; }
		internal virtual void SetNameInternal(string value) { m_Name = value ?? ""; }

		public HideFlags hideFlags { get; set; }

		public override int GetHashCode() { return m_InstanceID; }

		public override bool Equals(object other)
		{
			Object obj = other as Object;
			if (other != null && obj == null) return false;
			return this == obj;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		// True when o is a real null reference or an object that has been destroyed.
		internal static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.m_Destroyed;
		}

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = IsNull(x);
			bool yNull = IsNull(y);
			if (xNull || yNull) return xNull && yNull;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }

		// ---- Destroy -------------------------------------------------------------------------

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			EngineHost.ScheduleDestroy(obj, t);
		}

		public static void DestroyObject(Object obj) { Destroy(obj, 0f); }
		public static void DestroyObject(Object obj, float t) { Destroy(obj, t); }

		public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }

		/// <summary>
		/// The allowDestroyingAssets argument is ignored in this stub, so any object is destroyed;
		/// Unity refuses to destroy an asset unless that argument is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
		{
			if (IsNull(obj)) return;
			EngineHost.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			if (IsNull(target)) return;
			GameObject go = target as GameObject;
			if (go == null)
			{
				Component c = target as Component;
				if (c != null) go = c.gameObject;
			}
			if (go == null) return;
			go.transform.root.gameObject.m_DontDestroyOnLoad = true;
		}

		// ---- Instantiate ---------------------------------------------------------------------

		public static Object Instantiate(Object original)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			return Cloner.Clone(original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			return Cloner.Clone(original, position, rotation);
		}

		// ---- Find ----------------------------------------------------------------------------

		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in FindObjectsOfTypeInternal(type, true))
				return o;
			return null;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			return new List<Object>(FindObjectsOfTypeInternal(type, false)).ToArray();
		}

		static IEnumerable<Object> FindObjectsOfTypeInternal(Type type, bool firstOnly)
		{
			if (type == null) yield break;
			foreach (GameObject go in EngineHost.SceneObjectsSnapshot())
			{
				if (IsNull(go) || !go.activeInHierarchy) continue;
				if (type.IsAssignableFrom(typeof(GameObject)))
				{
					yield return go;
					if (firstOnly) yield break;
					continue;
				}
				foreach (Component c in go.m_Components)
				{
					if (IsNull(c) || !type.IsInstanceOfType(c)) continue;
					yield return c;
					if (firstOnly) yield break;
				}
			}
		}
	}
}
