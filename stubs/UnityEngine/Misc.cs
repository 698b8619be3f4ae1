// Stand-in for the Unity engine: UnityException, LayerMask (a fixed layer table), Handheld and Caching.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class UnityException : Exception
	{
		public UnityException() : base("A Unity Runtime error occurred!") { }
		public UnityException(string message) : base(message) { }
		public UnityException(string message, Exception innerException) : base(message, innerException) { }
	}

	public struct LayerMask
	{
		// The project's layers: Unity's built-in ones plus the ones the code names.
		static readonly string[] s_Names = new string[32];

		static LayerMask()
		{
			s_Names[0] = "Default";
			s_Names[1] = "TransparentFX";
			s_Names[2] = "Ignore Raycast";
			s_Names[4] = "Water";
			s_Names[5] = "UI";
			s_Names[8] = "GUI";
			s_Names[9] = "UnitCamera";
			s_Names[10] = "TopUI";
			s_Names[11] = "Effect";
		}

		public static int NameToLayer(string layerName)
		{
			for (int i = 0; i < 32; i++) if (s_Names[i] != null && s_Names[i] == layerName) return i;
			return -1;
		}
	}

	public static class Handheld
	{
		// What PlayFullScreenMovie was given, in order; the movie "ends" at once.
		public static readonly List<string> playedMovies = new List<string>();

		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) { return PlayFullScreenMovie(path, bgColor, controlMode, FullScreenMovieScalingMode.AspectFit); }
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
		{
			playedMovies.Add(path);
			Console.WriteLine("[Handheld] PlayFullScreenMovie " + path);
			return true;
		}
	}

	// The download cache: always ready. LoadFromCacheOrDownload keeps files under persistentDataPath/cache/bundles.
	public static class Caching
	{
		public static bool ready { get { return true; } }

		internal static string folder { get { return Path.Combine(Application.temporaryCachePath, "bundles"); } }
	}
}
