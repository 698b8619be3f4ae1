// Stand-in for the Unity engine: Component and Behaviour (what every component shares).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1,
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }

		public Transform transform { get { return m_GameObject != null ? m_GameObject.transform : null; } }

		internal override string GetNameInternal() { return m_GameObject != null ? m_GameObject.name : base.GetNameInternal(); }

		internal override void SetNameInternal(string value)
		{
			if (m_GameObject != null) m_GameObject.name = value;
			else base.SetNameInternal(value);
		}

		public string tag
		{
			get { return m_GameObject != null ? m_GameObject.tag : "Untagged"; }
			set { if (m_GameObject != null) m_GameObject.tag = value; }
		}

		// Shortcut properties of Unity 4 (GetComponent of the named type).
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public Component GetComponent(Type type) { return m_GameObject != null ? m_GameObject.GetComponent(type) : null; }
		public T GetComponent<T>() { return m_GameObject != null ? m_GameObject.GetComponent<T>() : default(T); }
		public Component GetComponent(string type) { return m_GameObject != null ? m_GameObject.GetComponent(type) : null; }

		public T GetComponentInChildren<T>() { return m_GameObject != null ? m_GameObject.GetComponentInChildren<T>() : default(T); }

		public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return m_GameObject != null ? m_GameObject.GetComponentsInChildren(type, includeInactive) : new Component[0]; }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject != null ? m_GameObject.GetComponentsInChildren<T>(includeInactive) : new T[0]; }
		public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) { if (m_GameObject != null) m_GameObject.GetComponentsInChildren<T>(includeInactive, result); else result.Clear(); }
		public void GetComponentsInChildren<T>(List<T> results) { GetComponentsInChildren<T>(false, results); }

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { if (m_GameObject != null) m_GameObject.SendMessage(methodName, value, options); }

		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { if (m_GameObject != null) m_GameObject.BroadcastMessage(methodName, parameter, options); }
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				// Setting enabled on any other Behaviour only stores the flag, unlike Unity, where
				// a disabled Camera stops rendering, for example.
				if (mb != null) EngineHost.OnEnabledChanged(mb);
			}
		}
	}
}
