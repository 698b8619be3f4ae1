// Stand-in for the Unity engine: GameObject (components, activation, tags, messages, Find).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_ActiveSelf = true;
		string m_Tag = "Untagged";
		int m_Layer;
		// A template (a loaded view): not in any scene, so nothing on it runs.
		internal bool m_IsAsset;
		internal bool m_DontDestroyOnLoad;
		// Registered in the scene list (set once the object is a scene object).
		internal bool m_InScene;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			base.SetNameInternal(name);
			m_IsAsset = EngineHost.s_AssetMode;
			Transform t = new Transform();
			t.m_GameObject = this;
			m_Transform = t;
			m_Components.Add(t);
			if (!m_IsAsset) EngineHost.RegisterSceneObject(this);
		}

		public GameObject(string name, params Type[] components) : this(name)
		{
			if (components == null) return;
			foreach (Type t in components)
				AddComponent(t);
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }

		public string tag
		{
			get { return m_Tag; }
			// Any string is accepted here, and null or empty becomes Untagged; Unity raises an
			// error when the tag is not defined in the tag manager.
			set { m_Tag = string.IsNullOrEmpty(value) ? "Untagged" : value; }
		}

		public int layer
		{
			get { return m_Layer; }
			// Any int is stored here; Unity logs an error for a layer outside 0 to 31 and keeps
			// its old layer.
			set { m_Layer = value; }
		}

		public bool isStatic { get; set; }

		// ---- Activation ----------------------------------------------------------------------

		public bool activeSelf { get { return m_ActiveSelf; } }

		public bool activeInHierarchy
		{
			get { return !m_IsAsset && !m_Destroyed && ActiveInTree; }
		}

		// activeSelf of this object and all its parents (ignores whether the tree is a template).
		internal bool ActiveInTree
		{
			get
			{
				for (Transform t = m_Transform; t != null; t = t.m_Parent)
					if (!t.m_GameObject.m_ActiveSelf) return false;
				return true;
			}
		}

		[Obsolete("GameObject.active is obsolete. Use GameObject.SetActive(), GameObject.activeSelf or GameObject.activeInHierarchy.")]
		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value || m_Destroyed) return;
			bool was = activeInHierarchy;
			m_ActiveSelf = value;
			EngineHost.OnActivationChanged(this, was);
		}

		// ---- Components ----------------------------------------------------------------------

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			if (componentType == null) throw new ArgumentNullException("componentType");
			if (!typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
			{
				Debug.LogError("AddComponent asking for invalid type " + componentType.Name);
				return null;
			}
			if (componentType == typeof(Transform)) return m_Transform;
			return EngineHost.AddComponent(this, componentType);
		}

		public Component AddComponent(string className)
		{
			Type t = TypeFinder.FindComponentType(className);
			if (t == null)
			{
				Debug.LogError("AddComponent asking for \"" + className + "\" which is not a known component class.");
				return null;
			}
			return AddComponent(t);
		}

		public Component GetComponent(Type type)
		{
			if (type == null) return null;
			foreach (Component c in m_Components)
				if (!IsNull(c) && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_Components)
				if (!IsNull(c) && c is T) return (T)(object)c;
			return default(T);
		}

		public Component GetComponent(string type)
		{
			if (string.IsNullOrEmpty(type)) return null;
			foreach (Component c in m_Components)
			{
				if (IsNull(c)) continue;
				for (Type t = c.GetType(); t != null && t != typeof(Object); t = t.BaseType)
					if (t.Name == type || t.FullName == type) return c;
			}
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			GetComponents<T>(list);
			return list.ToArray();
		}

		public void GetComponents<T>(List<T> results)
		{
			results.Clear();
			foreach (Component c in m_Components)
				if (!IsNull(c) && c is T) results.Add((T)(object)c);
		}

		// Unity 4: the object itself and its children, active ones only unless includeInactive.
		// A template counts as active when its own activeSelf chain is.
		bool IsActiveForSearch() { return m_IsAsset ? ActiveInTree : activeInHierarchy; }

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			foreach (GameObject go in EnumerateTree(includeInactive))
			{
				T c = go.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> list = new List<Component>();
			foreach (GameObject go in EnumerateTree(includeInactive))
				foreach (Component c in go.m_Components)
					if (!IsNull(c) && type.IsInstanceOfType(c)) list.Add(c);
			return list.ToArray();
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			GetComponentsInChildren<T>(includeInactive, list);
			return list.ToArray();
		}

		public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
		{
			results.Clear();
			foreach (GameObject go in EnumerateTree(includeInactive))
				foreach (Component c in go.m_Components)
					if (!IsNull(c) && c is T) results.Add((T)(object)c);
		}

		public void GetComponentsInChildren<T>(List<T> results) { GetComponentsInChildren<T>(false, results); }

		// This object and its descendants, depth first; inactive branches skipped unless asked.
		internal IEnumerable<GameObject> EnumerateTree(bool includeInactive)
		{
			if (!includeInactive && !IsActiveForSearch()) yield break;
			Stack<Transform> stack = new Stack<Transform>();
			stack.Push(m_Transform);
			while (stack.Count > 0)
			{
				Transform t = stack.Pop();
				GameObject go = t.m_GameObject;
				if (IsNull(go)) continue;
				if (!includeInactive && !go.m_ActiveSelf) continue;
				yield return go;
				for (int i = t.m_Children.Count - 1; i >= 0; i--)
					stack.Push(t.m_Children[i]);
			}
		}

		// Shortcut properties of Unity 4.
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		// ---- Messages ------------------------------------------------------------------------

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = Messages.SendTo(this, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			bool received = false;
			foreach (GameObject go in new List<GameObject>(EnumerateTree(false)))
				received |= Messages.SendTo(go, methodName, parameter);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		// ---- Find ----------------------------------------------------------------------------

		// An active object by name, or by path "a/b/c" from a root ("/a/b" anchors at a root).
		public static GameObject Find(string name)
		{
			if (name == null) return null;
			if (name.IndexOf('/') < 0)
			{
				foreach (GameObject go in EngineHost.SceneObjectsSnapshot())
					if (!IsNull(go) && go.name == name && go.activeInHierarchy) return go;
				return null;
			}
			bool anchored = name.StartsWith("/");
			string path = name.TrimStart('/');
			int slash = path.IndexOf('/');
			string first = slash < 0 ? path : path.Substring(0, slash);
			string rest = slash < 0 ? null : path.Substring(slash + 1);
			foreach (GameObject go in EngineHost.SceneObjectsSnapshot())
			{
				if (IsNull(go) || go.name != first) continue;
				if (anchored && go.m_Transform.m_Parent != null) continue;
				Transform found = rest == null ? go.m_Transform : go.m_Transform.Find(rest);
				if (found != null && found.gameObject.activeInHierarchy) return found.gameObject;
			}
			return null;
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

		/// <summary>
		/// An undefined tag just gives null here, unlike Unity, which throws when the tag is not
		/// defined in the tag manager.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in EngineHost.SceneObjectsSnapshot())
				if (!IsNull(go) && go.m_Tag == tag && go.activeInHierarchy) return go;
			return null;
		}
	}
}
