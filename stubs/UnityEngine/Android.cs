// Stand-in for the Unity engine: the Android Java bridge (AndroidJavaObject, AndroidJavaClass, AndroidJNI). No Java runs: calls are recorded and return the default of their type.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		// Every call made through the bridge, as "Class.method(args)" (for a host or a test).
		public static readonly List<string> calls = new List<string>();

		protected readonly string m_ClassName;
		readonly Dictionary<string, object> m_Fields = new Dictionary<string, object>();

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

		public string className { get { return m_ClassName; } }

		public void Call(string methodName, params object[] args) { Record(methodName, args); }
		public ReturnType Call<ReturnType>(string methodName, params object[] args) { Record(methodName, args); return default(ReturnType); }
		public void CallStatic(string methodName, params object[] args) { Record(methodName, args); }
		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { Record(methodName, args); return default(ReturnType); }
		public FieldType Get<FieldType>(string fieldName) { object v; return m_Fields.TryGetValue(fieldName, out v) && v is FieldType ? (FieldType)v : default(FieldType); }
		public void Set<FieldType>(string fieldName, FieldType val) { m_Fields[fieldName] = val; }
		public FieldType GetStatic<FieldType>(string fieldName) { return Get<FieldType>(fieldName); }
		public void SetStatic<FieldType>(string fieldName, FieldType val) { Set(fieldName, val); }
		public IntPtr GetRawObject() { return IntPtr.Zero; }
		public IntPtr GetRawClass() { return IntPtr.Zero; }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public class AndroidJavaProxy
	{
		public readonly string javaInterface;
		public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }
		public virtual AndroidJavaObject Invoke(string methodName, object[] args) { return null; }
	}

	public static class AndroidJNI
	{
		public static int AttachCurrentThread() { return 0; }
		public static int DetachCurrentThread() { return 0; }
		public static IntPtr FindClass(string name) { return IntPtr.Zero; }
		public static int GetVersion() { return 0x00010006; }
		public static IntPtr ExceptionOccurred() { return IntPtr.Zero; }
		public static void ExceptionClear() { }
	}

	public static class AndroidJNIHelper
	{
		public static bool debug { get; set; }
	}
}
