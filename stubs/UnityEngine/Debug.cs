// Stand-in for the Unity engine: Debug (logging to the console).
using System;

namespace UnityEngine
{
	public enum LogType
	{
		Error = 0,
		Warning = 2,
		Log = 3,
		Exception = 4
	}

	public static class Debug
	{
		static readonly object s_Lock = new object();

		/// <summary>
		/// context is ignored in this stub; Unity uses it to link the console entry to that object.
		/// </summary>
		static void Write(LogType type, object message, Object context)
		{
			string text = message == null ? "Null" : message.ToString();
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
		public static void LogWarning(object message) { Write(LogType.Warning, message, null); }
		public static void LogError(object message) { Write(LogType.Error, message, null); }
		public static void LogException(Exception exception) { Write(LogType.Exception, exception, null); }
	}
}
