// Stand-in for the Unity engine: calling script methods by name (messages) and finding classes by name.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	internal static class Messages
	{
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<string, MethodInfo> s_Cache = new Dictionary<string, MethodInfo>();

		// The method called `name` on the type or its bases (any visibility), preferring one with
		// argCount parameters, then one with none, then one with a single parameter.
		internal static MethodInfo FindMethod(Type type, string name, int argCount)
		{
			if (type == null || string.IsNullOrEmpty(name)) return null;
			string key = type.AssemblyQualifiedName + "|" + name + "|" + argCount;
			MethodInfo found;
			lock (s_Cache)
			{
				if (s_Cache.TryGetValue(key, out found)) return found;
			}
			found = Search(type, name, argCount);
			if (found == null && argCount != 0) found = Search(type, name, 0);
			if (found == null && argCount != 1) found = Search(type, name, 1);
			lock (s_Cache) s_Cache[key] = found;
			return found;
		}

		static MethodInfo Search(Type type, string name, int argCount)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(Declared))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					if (m.GetParameters().Length == argCount) return m;
				}
			}
			return null;
		}

		// Calls m, unwrapping the reflection wrapper so the script's own exception surfaces.
		internal static object Invoke(MethodInfo m, object target, object[] args)
		{
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e) when (e.InnerException != null)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		static object[] Arguments(MethodInfo m, object value)
		{
			ParameterInfo[] ps = m.GetParameters();
			if (ps.Length == 0) return null;
			Type pt = ps[0].ParameterType;
			if (value == null && pt.IsValueType) value = Activator.CreateInstance(pt);
			else if (value != null && !pt.IsInstanceOfType(value) && value is IConvertible && (pt.IsPrimitive || pt.IsEnum))
			{
				try { value = pt.IsEnum ? Enum.ToObject(pt, value) : Convert.ChangeType(value, pt); }
				catch (Exception) { }
			}
			return new object[] { value };
		}

		// SendMessage to one object: every script on it that has the method (disabled ones too).
		// Inactive objects receive nothing. Returns whether any script had the method.
		internal static bool SendTo(GameObject go, string methodName, object value)
		{
			if (Object.IsNull(go) || !go.activeInHierarchy) return false;
			bool received = false;
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (Object.IsNull(mb)) continue;
				MethodInfo m = FindMethod(mb.GetType(), methodName, value != null ? 1 : 0);
				if (m == null || m.GetParameters().Length > 1) continue;
				received = true;
				try
				{
					object r = Invoke(m, mb, Arguments(m, value));
					System.Collections.IEnumerator routine = r as System.Collections.IEnumerator;
					if (routine != null) mb.StartCoroutine(routine);
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
			return received;
		}

		// A life-cycle message (Awake, Start, OnEnable, ...). Returns false when the script has none.
		// A method that returns IEnumerator runs as a coroutine.
		internal static bool Call(MonoBehaviour mb, string methodName, object arg, bool hasArg)
		{
			MethodInfo m = FindMethod(mb.GetType(), methodName, hasArg ? 1 : 0);
			if (m == null) return false;
			int n = m.GetParameters().Length;
			if (n > 1 || (!hasArg && n != 0)) return false;
			try
			{
				object r = Invoke(m, mb, n == 0 ? null : Arguments(m, arg));
				System.Collections.IEnumerator routine = r as System.Collections.IEnumerator;
				if (routine != null && mb.gameObject != null && mb.gameObject.activeInHierarchy)
					Coroutines.Start(mb, routine, methodName);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			return true;
		}

		// A parameterless void method bound to its target, or null.
		internal static Action Bind(MonoBehaviour mb, string methodName)
		{
			MethodInfo m = Search(mb.GetType(), methodName, 0);
			if (m == null) return null;
			if (m.ReturnType == typeof(void))
				return (Action)m.CreateDelegate(typeof(Action), mb);
			return () => {
				object r = Invoke(m, mb, null);
				System.Collections.IEnumerator routine = r as System.Collections.IEnumerator;
				if (routine != null) mb.StartCoroutine(routine);
			};
		}
	}

	// Finds classes by name across the loaded assemblies (AddComponent(string), views).
	internal static class TypeFinder
	{
		static readonly Dictionary<string, Type> s_Cache = new Dictionary<string, Type>();
		static bool s_LoadedReferences;

		internal static Type FindComponentType(string className)
		{
			Type t = FindType(className, typeof(Component));
			return t;
		}

		// A type whose name (or full name) is className and that derives from baseType.
		internal static Type FindType(string className, Type baseType)
		{
			if (string.IsNullOrEmpty(className)) return null;
			string key = className + "|" + (baseType != null ? baseType.FullName : "");
			Type found;
			lock (s_Cache)
			{
				if (s_Cache.TryGetValue(key, out found)) return found;
			}
			found = Search(className, baseType);
			if (found == null && !s_LoadedReferences)
			{
				LoadReferences();
				found = Search(className, baseType);
			}
			if (found != null) lock (s_Cache) s_Cache[key] = found;
			return found;
		}

		static Type Search(string className, Type baseType)
		{
			Type byName = null;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (a.IsDynamic) continue;
				Type[] types;
				try { types = a.GetTypes(); }
				catch (ReflectionTypeLoadException e) { types = e.Types; }
				catch (Exception) { continue; }
				foreach (Type t in types)
				{
					if (t == null) continue;
					if (t.FullName != className && t.Name != className) continue;
					if (baseType != null && !baseType.IsAssignableFrom(t)) continue;
					if (t.FullName == className) return t;
					if (byName == null || (byName.Namespace != null && t.Namespace == null)) byName = t;
				}
			}
			return byName;
		}

		// Assemblies the program references but has not loaded yet.
		static void LoadReferences()
		{
			s_LoadedReferences = true;
			HashSet<string> seen = new HashSet<string>();
			Queue<Assembly> queue = new Queue<Assembly>();
			Assembly entry = Assembly.GetEntryAssembly();
			if (entry != null) queue.Enqueue(entry);
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) queue.Enqueue(a);
			while (queue.Count > 0)
			{
				Assembly a = queue.Dequeue();
				if (!seen.Add(a.FullName)) continue;
				AssemblyName[] refs;
				try { refs = a.GetReferencedAssemblies(); }
				catch (Exception) { continue; }
				foreach (AssemblyName n in refs)
				{
					if (seen.Contains(n.FullName)) continue;
					if (n.Name.StartsWith("System") || n.Name.StartsWith("Microsoft") || n.Name == "netstandard" || n.Name == "mscorlib") continue;
					try { queue.Enqueue(Assembly.Load(n)); }
					catch (Exception) { }
				}
			}
			// Assemblies that sit beside the program but nothing references yet.
			try
			{
				foreach (string file in System.IO.Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
				{
					string name = System.IO.Path.GetFileNameWithoutExtension(file);
					if (name.StartsWith("System") || name.StartsWith("Microsoft") || name.StartsWith("xunit")) continue;
					bool loaded = false;
					foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
						if (a.GetName().Name == name) { loaded = true; break; }
					if (loaded) continue;
					try { Assembly.Load(new AssemblyName(name)); } catch (Exception) { }
				}
			}
			catch (Exception) { }
		}
	}
}
