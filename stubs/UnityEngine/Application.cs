// Stand-in for the Unity engine: Application's paths, platform and settings (the level loading half is in the object model's file).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		OSXWebPlayer = 3,
		OSXDashboardPlayer = 4,
		WindowsWebPlayer = 5,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		XBOX360 = 10,
		PS3 = 9,
		Android = 11,
		NaCl = 12,
		LinuxPlayer = 13,
		FlashPlayer = 15,
		MetroPlayerX86 = 18,
		MetroPlayerX64 = 19,
		MetroPlayerARM = 20,
		WP8Player = 21,
		BB10Player = 22,
		TizenPlayer = 23,
		PSP2 = 24,
		PS4 = 25,
		PSMPlayer = 26,
		XboxOne = 27
	}

	public enum NetworkReachability
	{
		NotReachable = 0,
		ReachableViaCarrierDataNetwork = 1,
		ReachableViaLocalAreaNetwork = 2
	}

	public enum ThreadPriority
	{
		Low = 0,
		BelowNormal = 1,
		Normal = 2,
		High = 4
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

		public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }

		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
		public static bool isEditor { get { return platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.OSXEditor; } }
		public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
		public static bool isPlaying { get { return true; } }
		public static bool isWebPlayer { get { return false; } }
		public static bool runInBackground { get; set; }
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		public static int targetFrameRate { get; set; } = -1;
		public static string version { get; set; } = "1.0.0";
		public static string bundleIdentifier { get; set; } = "com.game.client";
		public static string productName { get; set; } = "GameClient";
		public static string companyName { get; set; } = "Game";
		public static string unityVersion { get { return "4.6.9f1"; } }
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.Normal;

		// What OpenURL was given, in order (a browser is not opened).
		public static IList<string> openedUrls { get { return s_OpenedUrls; } }
		public static string lastOpenedUrl { get { return s_OpenedUrls.Count > 0 ? s_OpenedUrls[s_OpenedUrls.Count - 1] : null; } }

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

		public static void CancelQuit() { }

		public static bool CanStreamedLevelBeLoaded(string levelName) { return true; }
		public static bool CanStreamedLevelBeLoaded(int levelIndex) { return true; }
		public static float GetStreamProgressForLevel(string levelName) { return 1f; }
		public static float GetStreamProgressForLevel(int levelIndex) { return 1f; }
		public static void ExternalCall(string functionName, params object[] args) { }
	}
}
