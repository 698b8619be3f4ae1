// Stand-in for the Unity engine: ScriptableObject (data objects; tables are loaded into them).
using System;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public ScriptableObject() { }

		public static ScriptableObject CreateInstance(Type type)
		{
			if (type == null || !typeof(ScriptableObject).IsAssignableFrom(type) || type.IsAbstract) return null;
			ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
			Loaded(so);
			return so;
		}

		// Awake and OnEnable, as the engine runs them when an instance is created or loaded.
		internal static void Loaded(ScriptableObject so)
		{
			CallMessage(so, "Awake");
			CallMessage(so, "OnEnable");
		}

		internal static void CallMessage(ScriptableObject so, string name)
		{
			for (Type t = so.GetType(); t != null && t != typeof(ScriptableObject); t = t.BaseType)
			{
				System.Reflection.MethodInfo m = t.GetMethod(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m == null) continue;
				try { Messages.Invoke(m, so, null); }
				catch (Exception e) { Debug.LogException(e); }
				return;
			}
		}
	}
}
