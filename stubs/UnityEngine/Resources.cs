// Stand-in for the Unity engine: Resources (views, text, tables and placeholder art from the Resources folder).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class Resources
	{
		static string s_Root;
		static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

		static readonly string[] s_TextExtensions = { ".txt", ".xml", ".json", ".bytes", ".csv", ".html", ".htm", ".yaml", ".fnt" };
		static readonly string[] s_ImageExtensions = { ".png", ".jpg", ".jpeg", ".tga", ".psd", ".gif", ".bmp", ".tif", ".tiff", ".exr" };
		static readonly string[] s_AudioExtensions = { ".wav", ".mp3", ".ogg", ".aif", ".aiff" };

		// GAME_RESOURCES if set, else "Resources" beside the program, else the nearest src/Resources
		// above the program or the working folder. The host may set it (tests).
		public static string rootPath
		{
			get
			{
				if (s_Root == null) s_Root = FindRoot();
				return s_Root;
			}
			set
			{
				s_Root = value;
				ClearCache();
			}
		}

		static string FindRoot()
		{
			string env = Environment.GetEnvironmentVariable("GAME_RESOURCES");
			if (!string.IsNullOrEmpty(env)) return Path.GetFullPath(env);
			string beside = Path.Combine(AppContext.BaseDirectory, "Resources");
			if (Directory.Exists(beside)) return beside;
			foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
			{
				for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
				{
					string candidate = Path.Combine(d.FullName, "src", "Resources");
					if (Directory.Exists(candidate)) return candidate;
				}
			}
			return beside;
		}

		internal static void ClearCache()
		{
			lock (s_Cache) s_Cache.Clear();
		}

		// ---- Load ----------------------------------------------------------------------------

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (path == null) return null;
			Type type = systemTypeInstance ?? typeof(Object);
			List<string> files = Resolve(path);
			if (files.Count == 0) return null;
			string file = Pick(files, type);
			if (file == null) return null;
			return LoadFile(file, type);
		}

		public static void UnloadAsset(Object assetToUnload)
		{
			if (Object.IsNull(assetToUnload)) return;
			lock (s_Cache)
			{
				List<string> keys = new List<string>();
				foreach (KeyValuePair<string, Object> kv in s_Cache)
					if (ReferenceEquals(kv.Value, assetToUnload)) keys.Add(kv.Key);
				foreach (string k in keys) s_Cache.Remove(k);
			}
		}

		// Forgets the loaded assets; the next Load reads the file again.
		public static AsyncOperation UnloadUnusedAssets()
		{
			// Every cached asset is forgotten, even ones still in use, and the returned operation
			// is already done; Unity unloads only unreferenced assets and finishes later.
			ClearCache();
			AsyncOperation op = new AsyncOperation();
			op.m_Progress = 1f;
			op.m_IsDone = true;
			return op;
		}

		// ---- Files ---------------------------------------------------------------------------

		// The folder at a Resources path, each segment matched case-insensitively (exact first).
		static string ResolveDirectory(string path)
		{
			string dir = rootPath;
			if (!Directory.Exists(dir)) return null;
			foreach (string part in path.Replace('\\', '/').Split('/'))
			{
				if (part.Length == 0) continue;
				string next = Path.Combine(dir, part);
				if (!Directory.Exists(next))
				{
					next = null;
					foreach (string d in Directory.GetDirectories(dir))
						if (string.Equals(Path.GetFileName(d), part, StringComparison.OrdinalIgnoreCase)) { next = d; break; }
				}
				if (next == null) return null;
				dir = next;
			}
			return dir;
		}

		// The files whose name without extension is the last segment of path.
		static List<string> Resolve(string path)
		{
			List<string> files = new List<string>();
			path = path.Replace('\\', '/').Trim('/');
			int slash = path.LastIndexOf('/');
			string dir = ResolveDirectory(slash < 0 ? "" : path.Substring(0, slash));
			if (dir == null) return files;
			string name = slash < 0 ? path : path.Substring(slash + 1);
			List<string> inexact = new List<string>();
			foreach (string f in Directory.GetFiles(dir))
			{
				if (f.EndsWith(".meta", StringComparison.OrdinalIgnoreCase)) continue;
				string n = Path.GetFileNameWithoutExtension(f);
				if (n == name) files.Add(f);
				else if (string.Equals(n, name, StringComparison.OrdinalIgnoreCase)) inexact.Add(f);
			}
			files.Sort(StringComparer.Ordinal);
			inexact.Sort(StringComparer.Ordinal);
			files.AddRange(inexact);
			return files;
		}

		static bool HasExtension(string file, string[] extensions)
		{
			string ext = Path.GetExtension(file);
			foreach (string e in extensions)
				if (string.Equals(ext, e, StringComparison.OrdinalIgnoreCase)) return true;
			return false;
		}

		static bool IsPrefab(string file) { return string.Equals(Path.GetExtension(file), ".prefab", StringComparison.OrdinalIgnoreCase); }
		static bool IsText(string file) { return HasExtension(file, s_TextExtensions) || string.Equals(Path.GetExtension(file), ".asset", StringComparison.OrdinalIgnoreCase); }

		// The file that can give an object of the type.
		static string Pick(List<string> files, Type type)
		{
			if (files.Count == 0) return null;
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
				return files.Find(IsPrefab);
			if (type == typeof(Object))
				return files.Find(IsPrefab) ?? files[0];
			if (type == typeof(TextAsset))
				return files.Find(f => HasExtension(f, s_TextExtensions));
			if (typeof(ScriptableObject).IsAssignableFrom(type))
				return files.Find(IsText);
			return files.Find(f => !IsPrefab(f) && !IsText(f)) ?? files.Find(f => !IsPrefab(f));
		}

		static Object LoadFile(string file, Type type)
		{
			string name = Path.GetFileNameWithoutExtension(file);
			bool prefab = IsPrefab(file);
			Type assetType = prefab ? typeof(GameObject) : AssetType(file, type);
			if (assetType == null) return null;
			string key = Path.GetFullPath(file) + "|" + assetType.FullName;
			Object asset;
			lock (s_Cache)
			{
				if (s_Cache.TryGetValue(key, out asset) && Object.IsNull(asset)) asset = null;
			}
			if (asset == null)
			{
				try
				{
					asset = Create(file, name, assetType);
				}
				catch (Exception e)
				{
					Debug.LogError("Resources.Load: could not read " + file + ": " + e.Message);
					return null;
				}
				if (asset == null) return null;
				lock (s_Cache) s_Cache[key] = asset;
			}
			if (prefab && typeof(Component).IsAssignableFrom(type))
				return ((GameObject)asset).GetComponent(type);
			return type.IsInstanceOfType(asset) ? asset : null;
		}

		// What a non-view file becomes when asked for as type.
		static Type AssetType(string file, Type type)
		{
			if (type.IsAbstract || type == typeof(Object))
			{
				if (IsText(file)) return typeof(TextAsset);
				if (HasExtension(file, s_ImageExtensions)) return typeof(Texture2D);
				if (HasExtension(file, s_AudioExtensions)) return typeof(AudioClip);
				if (string.Equals(Path.GetExtension(file), ".mat", StringComparison.OrdinalIgnoreCase)) return typeof(Material);
				return type.IsAbstract && type != typeof(Object) ? null : typeof(TextAsset);
			}
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) return null;
			return type;
		}

		static Object Create(string file, string name, Type type)
		{
			if (type == typeof(GameObject))
				return PrefabLoader.LoadFile(file);
			if (type == typeof(TextAsset))
				return new TextAsset(name, File.ReadAllBytes(file));
			// ScriptableObject assets are read here as JSON text through LitJson, while Unity
			// loads its own serialized asset data.
			if (typeof(ScriptableObject).IsAssignableFrom(type) && IsText(file))
			{
				ScriptableObject so = (ScriptableObject)LitJson.JsonMapper.ToObject(File.ReadAllText(file), type);
				if (so == null) return null;
				so.name = name;
				ScriptableObject.Loaded(so);
				return so;
			}
			// Art and other engine assets: a blank placeholder of the type, named after the file.
			Object placeholder = Placeholder(type);
			if (placeholder != null) placeholder.name = name;
			return placeholder;
		}

		// A new blank instance of an engine asset type.
		internal static Object Placeholder(Type type)
		{
			if (type == null || type.IsAbstract || !typeof(Object).IsAssignableFrom(type)) return null;
			// An image file gives a blank 2x2 texture here and the file's pixels are never read,
			// while Unity loads the image at its real size.
			if (type == typeof(Texture2D)) return new Texture2D(2, 2);
			ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (ctor != null) return (Object)ctor.Invoke(null);
			Object o = (Object)RuntimeHelpers.GetUninitializedObject(type);
			o.AssignNewInstanceID();
			return o;
		}
	}
}
