// Stand-in for the Unity engine: the Android Java bridge (AndroidJavaObject, AndroidJavaClass). No Java runs: calls are recorded and return the default of their type (an object: a new recorded one).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		// Every call made through the bridge, as "Class.method(args)" (for a host or a test).
		public static readonly List<string> calls = new List<string>();

		protected readonly string m_ClassName;

		public AndroidJavaObject(string className, params object[] args)
		{
			m_ClassName = className ?? "";
			Record("<init>", args);
		}

		protected void Record(string method, object[] args)
		{
			string a = args == null ? "" : string.Join(", ", Array.ConvertAll(args, x => x == null ? "null" : x.ToString()));
			lock (calls) calls.Add(m_ClassName + "." + method + "(" + a + ")");
		}

		public void Call(string methodName, params object[] args) { Record(methodName, args); }
		public ReturnType Call<ReturnType>(string methodName, params object[] args) { Record(methodName, args); return default(ReturnType); }
		// An object asked for (a plug-in's factory) is a new recorded object of the same class.
		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
		{
			Record(methodName, args);
			if (typeof(ReturnType) == typeof(AndroidJavaObject))
				return (ReturnType)(object)new AndroidJavaObject(m_ClassName);
			return default(ReturnType);
		}
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
