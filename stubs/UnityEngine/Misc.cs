// Stand-in for the Unity engine: UnityException, LayerMask (a fixed layer table), SystemInfo, Handheld, Caching, Gizmos and other small static types.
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

		int m_Mask;

		public int value { get { return m_Mask; } set { m_Mask = value; } }

		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int intVal) { LayerMask m; m.m_Mask = intVal; return m; }

		public static string LayerToName(int layer) { return layer >= 0 && layer < 32 ? s_Names[layer] ?? "" : ""; }
		public static int NameToLayer(string layerName)
		{
			for (int i = 0; i < 32; i++) if (s_Names[i] != null && s_Names[i] == layerName) return i;
			return -1;
		}
		public static int GetMask(params string[] layerNames)
		{
			int mask = 0;
			if (layerNames != null)
				foreach (string n in layerNames) { int l = NameToLayer(n); if (l >= 0) mask |= 1 << l; }
			return mask;
		}
		// For the host: name a layer that the table does not have.
		public static void SetLayerName(int layer, string name) { if (layer >= 0 && layer < 32) s_Names[layer] = name; }
	}

	public static class SystemInfo
	{
		static string s_DeviceId;

		// A stable id for this user on this machine, kept in persistentDataPath/device-id.
		public static string deviceUniqueIdentifier
		{
			get
			{
				if (s_DeviceId != null) return s_DeviceId;
				string path = Path.Combine(Application.persistentDataPath, "device-id");
				try
				{
					if (File.Exists(path)) s_DeviceId = File.ReadAllText(path).Trim();
					if (string.IsNullOrEmpty(s_DeviceId))
					{
						s_DeviceId = Guid.NewGuid().ToString("N");
						File.WriteAllText(path, s_DeviceId);
					}
				}
				catch (Exception)
				{
					s_DeviceId = Guid.NewGuid().ToString("N");
				}
				return s_DeviceId;
			}
		}
		public static string deviceModel { get { return "Stand-in Device"; } }
		public static string deviceName { get { return Environment.MachineName; } }
		public static DeviceType deviceType { get { return DeviceType.Handheld; } }
		public static string operatingSystem { get { return "Android OS 4.4.2 / API-19 (stand-in on " + Environment.OSVersion + ")"; } }
		public static string processorType { get { return "stand-in"; } }
		public static int processorCount { get { return Environment.ProcessorCount; } }
		public static int systemMemorySize { get { return 2048; } }
		public static int graphicsMemorySize { get { return 512; } }
		public static string graphicsDeviceName { get { return "Null Device"; } }
		public static string graphicsDeviceVendor { get { return "stand-in"; } }
		public static string graphicsDeviceVersion { get { return "OpenGL ES 2.0"; } }
		public static int graphicsDeviceID { get { return 0; } }
		public static int graphicsDeviceVendorID { get { return 0; } }
		public static int graphicsShaderLevel { get { return 30; } }
		public static bool supportsImageEffects { get { return true; } }
		public static bool supportsRenderTextures { get { return true; } }
		public static bool supportsShadows { get { return false; } }
		public static bool supportsVibration { get { return true; } }
		public static bool supportsAccelerometer { get { return false; } }
		public static bool supportsGyroscope { get { return false; } }
		public static bool supportsLocationService { get { return false; } }
		public static int maxTextureSize { get { return 4096; } }
		public static int supportedRenderTargetCount { get { return 1; } }
		public static bool SupportsRenderTextureFormat(RenderTextureFormat format) { return true; }
	}

	public static class Handheld
	{
		// What PlayFullScreenMovie was given, in order; the movie "ends" at once.
		public static readonly List<string> playedMovies = new List<string>();
		public static int vibrations { get; private set; }
		public static bool use32BitDisplayBuffer { get; set; } = true;

		public static bool PlayFullScreenMovie(string path) { return PlayFullScreenMovie(path, Color.black, FullScreenMovieControlMode.Full, FullScreenMovieScalingMode.AspectFit); }
		public static bool PlayFullScreenMovie(string path, Color bgColor) { return PlayFullScreenMovie(path, bgColor, FullScreenMovieControlMode.Full, FullScreenMovieScalingMode.AspectFit); }
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) { return PlayFullScreenMovie(path, bgColor, controlMode, FullScreenMovieScalingMode.AspectFit); }
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
		{
			playedMovies.Add(path);
			Console.WriteLine("[Handheld] PlayFullScreenMovie " + path);
			return true;
		}
		public static void Vibrate() { vibrations++; }
		public static void SetActivityIndicatorStyle(int style) { }
		public static void StartActivityIndicator() { }
		public static void StopActivityIndicator() { }
		public static void ClearShaderCache() { }
	}

	// The download cache: always ready. LoadFromCacheOrDownload keeps files under persistentDataPath/cache/bundles.
	public static class Caching
	{
		public static bool ready { get { return true; } }
		public static bool enabled { get; set; } = true;
		public static long maximumAvailableDiskSpace { get; set; } = 4L * 1024 * 1024 * 1024;
		public static int expirationDelay { get; set; } = 150 * 24 * 3600;

		internal static string folder { get { return Path.Combine(Application.temporaryCachePath, "bundles"); } }

		public static long spaceOccupied
		{
			get
			{
				try
				{
					if (!Directory.Exists(folder)) return 0;
					long n = 0;
					foreach (string f in Directory.GetFiles(folder)) n += new FileInfo(f).Length;
					return n;
				}
				catch (Exception) { return 0; }
			}
		}
		public static long spaceFree { get { return maximumAvailableDiskSpace - spaceOccupied; } }

		public static bool CleanCache()
		{
			try { if (Directory.Exists(folder)) Directory.Delete(folder, true); return true; }
			catch (Exception) { return false; }
		}
		public static bool IsVersionCached(string url, int version) { return File.Exists(CachedPath(url, version)); }
		public static bool MarkAsUsed(string url, int version) { return IsVersionCached(url, version); }

		internal static string CachedPath(string url, int version)
		{
			string name = Path.GetFileName(new Uri(url, UriKind.RelativeOrAbsolute).IsAbsoluteUri ? new Uri(url).AbsolutePath : url);
			unchecked
			{
				int h = 17;
				foreach (char c in url) h = h * 31 + c;
				return Path.Combine(folder, (h & 0x7fffffff).ToString("x8") + "_" + version + "_" + name);
			}
		}
	}

	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawIcon(Vector3 center, string name) { }
	}

	public static class GL
	{
		public const int TRIANGLES = 4;
		public const int QUADS = 7;
		public const int LINES = 1;
		public static void PushMatrix() { }
		public static void PopMatrix() { }
		public static void LoadOrtho() { }
		public static void LoadIdentity() { }
		public static void Begin(int mode) { }
		public static void End() { }
		public static void Vertex3(float x, float y, float z) { }
		public static void Vertex(Vector3 v) { }
		public static void Color(Color c) { }
		public static void TexCoord2(float x, float y) { }
		public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor) { }
		public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor, float depth) { }
		public static void Flush() { }
		public static void InvalidateState() { }
	}

	public enum TouchScreenKeyboardType
	{
		Default = 0,
		ASCIICapable = 1,
		NumbersAndPunctuation = 2,
		URL = 3,
		NumberPad = 4,
		PhonePad = 5,
		NamePhonePad = 6,
		EmailAddress = 7
	}

	// No on-screen keyboard: Open returns a keyboard that keeps its text and is never shown.
	public sealed class TouchScreenKeyboard
	{
		TouchScreenKeyboard(string text) { this.text = text ?? ""; }

		public static bool hideInput { get; set; }
		public static bool isSupported { get { return false; } }
		public static bool visible { get { return false; } }
		public static Rect area { get { return new Rect(); } }

		public string text { get; set; }
		public bool active { get; set; }
		public bool done { get; set; }
		public bool wasCanceled { get; set; }

		public static TouchScreenKeyboard Open(string text) { return new TouchScreenKeyboard(text); }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType) { return new TouchScreenKeyboard(text); }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection) { return new TouchScreenKeyboard(text); }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline) { return new TouchScreenKeyboard(text); }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure) { return new TouchScreenKeyboard(text); }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder) { return new TouchScreenKeyboard(text); }
	}
}
