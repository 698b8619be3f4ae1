// Stand-in for the Unity engine: Application's paths, platform and settings (the level loading half is in the object model's file).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11
	}

	public static partial class Application
	{
		static string s_PersistentDataPath;
		static readonly List<string> s_OpenedUrls = new List<string>();

		static string Unix(string path) { return path.Replace('\\', '/').TrimEnd('/'); }

		// The folder the program runs from (Unity: the game's data folder).
		public static string dataPath { get { return Unix(AppContext.BaseDirectory); } }

		// GAME_DATA_PATH if set, else ~/.gameclient. Created on first use. Settable by the host (tests).
		public static string persistentDataPath
		{
			get
			{
				if (s_PersistentDataPath == null)
				{
					string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
					if (string.IsNullOrEmpty(path))
						path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".gameclient");
					SetPersistentDataPath(path);
				}
				return s_PersistentDataPath;
			}
		}

		public static void SetPersistentDataPath(string path)
		{
			path = Path.GetFullPath(path);
			Directory.CreateDirectory(path);
			s_PersistentDataPath = Unix(path);
		}

		public static string temporaryCachePath
		{
			get
			{
				string path = Path.Combine(persistentDataPath, "cache");
				Directory.CreateDirectory(path);
				return Unix(path);
			}
		}

		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
		public static bool isPlaying { get { return true; } }
		public static bool runInBackground { get; set; }
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;

		public static void OpenURL(string url)
		{
			s_OpenedUrls.Add(url);
			Console.WriteLine("[Application] OpenURL " + url);
		}

		public static bool quitRequested { get; private set; }

		// Records the request and ends the frame loop through EngineHost.Quit() (OnApplicationQuit
		// is sent; the host sees EngineHost.HasQuit).
		public static void Quit()
		{
			if (quitRequested) return;
			quitRequested = true;
			Console.WriteLine("[Application] Quit");
			EngineHost.Quit();
		}
	}
}
