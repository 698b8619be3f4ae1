using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the game's managers, scene objects and UI. It keeps a registry of the live Masters by
/// GameObject name (var.FindMaster) and owns the TCP network whose events come back through
/// OnNetworkClient on the main thread.
/// </summary>
public class Master : MonoBehaviour
{
	static Dictionary<string, Master> s_masters = new Dictionary<string, Master>();
	static Master s_var = null;

	[System.NonSerialized]
	TcpNetwork m_network = null;

	/// <summary>
	/// Any live Master, so that subclasses can write var.FindMaster("x"). With none alive, a hidden
	/// "[Master]" object is made that lives across scenes.
	/// </summary>
	public static Master var
	{
		get {
			if (s_var == null) {
				foreach (Master master in s_masters.Values) {
					if (master != null) {
						s_var = master;
						break;
					}
				}
			}
			if (s_var == null)
				s_var = Object.FindObjectOfType(typeof(Master)) as Master;

			if (s_var == null) {
				GameObject go = new GameObject("[Master]");
				DontDestroyOnLoad(go);
				s_var = go.AddComponent<Master>();
			}
			return s_var;
		}
	}

	/// <summary>
	/// The TCP client/server of this object, made on first use.
	/// </summary>
	protected TcpNetwork network
	{
		get {
			if (m_network == null)
				m_network = new TcpNetwork(this);
			return m_network;
		}
	}

	/// <summary>
	/// Registers under the GameObject name. Subclasses that declare their own Awake without calling
	/// this are found by FindMaster's scan instead.
	/// </summary>
	protected virtual void Awake()
	{
		Register();
	}

	protected virtual void OnDestroy()
	{
		Unregister();
	}

	void Register()
	{
		s_masters[gameObject.name] = this;
	}

	void Unregister()
	{
		List<string> keys = new List<string>();
		foreach (KeyValuePair<string, Master> pair in s_masters) {
			if (ReferenceEquals(pair.Value, this))
				keys.Add(pair.Key);
		}
		foreach (string key in keys)
			s_masters.Remove(key);

		if (ReferenceEquals(s_var, this))
			s_var = null;
	}

	/// <summary>
	/// The live Master whose GameObject has this name, or null (logged).
	/// </summary>
	public Master FindMaster(string name)
	{
		Master master;
		if (s_masters.TryGetValue(name, out master)) {
			// Destroyed or renamed since it registered.
			if (master != null && master.gameObject.name == name)
				return master;
			s_masters.Remove(name);
		}

		// Masters whose subclass hides Awake never registered: scan the live ones.
		Object[] masters = Object.FindObjectsOfType(typeof(Master));
		foreach (Object obj in masters) {
			Master found = obj as Master;
			if (found != null && found.gameObject.name == name) {
				s_masters[name] = found;
				return found;
			}
		}

		Debug.LogError("FindMaster: no object named " + name);
		return null;
	}

	/// <summary>
	/// Network events (CONNECT, RECEIVE, DISCONNECT), called on the main thread. value is the text
	/// received for RECEIVE and empty otherwise.
	/// </summary>
	protected virtual int OnNetworkClient(NETEVENT cmd, string value, bool connected)
	{
		return 0;
	}

	/// <summary>
	/// TcpNetwork hands its queued events in through here.
	/// </summary>
	internal int RaiseNetworkClient(NETEVENT cmd, string value, bool connected)
	{
		return OnNetworkClient(cmd, value, connected);
	}
}
