// Stand-in for the Unity engine: Debug (logging to the console).
using System;

namespace UnityEngine
{
	public enum LogType
	{
		Error = 0,
		Assert = 1,
		Warning = 2,
		Log = 3,
		Exception = 4
	}

	public static class Debug
	{
		static readonly object s_Lock = new object();

		// Set false to silence Debug.Log (warnings and errors still print).
		public static bool logEnabled = true;
		public static bool isDebugBuild { get { return true; } }

		// Every message also goes here, for a host or a test that wants to see it.
		public static event Action<LogType, string> onLog;

		static void Write(LogType type, object message, Object context)
		{
			string text = message == null ? "Null" : message.ToString();
			Action<LogType, string> handler = onLog;
			if (handler != null) handler(type, text);
			if (type == LogType.Log && !logEnabled) return;
			lock (s_Lock)
			{
				switch (type)
				{
					case LogType.Log: Console.Out.WriteLine(text); break;
					case LogType.Warning: Console.Error.WriteLine("[Warning] " + text); break;
					default: Console.Error.WriteLine("[" + type + "] " + text); break;
				}
			}
		}

		public static void Log(object message) { Write(LogType.Log, message, null); }
		public static void Log(object message, Object context) { Write(LogType.Log, message, context); }
		public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args), null); }
		public static void LogWarning(object message) { Write(LogType.Warning, message, null); }
		public static void LogWarning(object message, Object context) { Write(LogType.Warning, message, context); }
		public static void LogWarningFormat(string format, params object[] args) { Write(LogType.Warning, string.Format(format, args), null); }
		public static void LogError(object message) { Write(LogType.Error, message, null); }
		public static void LogError(object message, Object context) { Write(LogType.Error, message, context); }
		public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, string.Format(format, args), null); }
		public static void LogException(Exception exception) { Write(LogType.Exception, exception, null); }
		public static void LogException(Exception exception, Object context) { Write(LogType.Exception, exception, context); }

		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void Break() { }
	}
}
