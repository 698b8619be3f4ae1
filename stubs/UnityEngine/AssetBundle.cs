// Stand-in for the Unity engine: AssetBundle, read from the stand-in bundle format below (what the download stand-in serves).
//
// THE STAND-IN BUNDLE FORMAT
// A bundle file is UTF-8 JSON (a byte-order mark is allowed), one object:
//
//   {
//     "format": "standin-assetbundle/1",         optional, informative
//     "mainAsset": "<asset name>",               optional; default: the first asset listed
//     "assets": {
//       "<asset name>": { "type": "GameObject", "prefab": { ...a view... } },
//       "<asset name>": { "type": "GameObject", "resource": "<Resources path of a view>" },
//       "<asset name>": { "type": "Texture2D", "width": 256, "height": 256, "base64": "<PNG/JPEG bytes>" },
//       "<asset name>": { "type": "Sprite", "width": 256, "height": 256 },
//       "<asset name>": { "type": "TextAsset", "text": "..." },
//       "<asset name>": { "type": "TextAsset", "base64": "<bytes>" },
//       "<asset name>": { "type": "AudioClip", "length": 1.5 },
//       "<asset name>": { "type": "Material", "shader": "Unlit/Transparent" },
//       "<asset name>": { "type": "Font" }
//     }
//   }
//
// - A view ("prefab") has the shape of src/Resources/*.prefab (see DESIGN.md "Views"); it may also be
//   given as a JSON string. It becomes a GameObject template through PrefabLoader.Load (named after
//   the asset unless the view names itself).
//   "resource" instead loads the view with Resources.Load(path).
// - Every field but "type" is optional: width/height default to 2; base64 holds the encoded image
//   (only its size is read); "length" is in seconds.
// - Names are matched exactly, then ignoring case, then by the last path part without extension
//   (so "Assets/Units/u001.prefab" is found as "u001").
// - Load(name, type): a GameObject asset asked for a Component type gives that component of the
//   root (as the engine does for Load(name, typeof(UnitObj))); a Texture2D asked for as a Sprite
//   gives a Sprite over it, and a Sprite asked for as a Texture2D gives its texture.
// - Each asset is made once per bundle; later loads return the same object. Once the bundle is
//   unloaded, loads return null.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using LitJson;

namespace UnityEngine
{
	public sealed class AssetBundle : Object
	{
		sealed class Entry
		{
			public string name;
			public string type;
			public JsonData data;
			public Object asset;
			public bool made;
		}

		readonly List<Entry> m_Entries = new List<Entry>();
		string m_MainName;
		bool m_Unloaded;

		// Unity has no public constructor; src calls `new AssetBundle()`. This is an empty bundle.
		public AssetBundle() { name = ""; }

		// The bundle from the bytes of a stand-in bundle file; null (and an error logged) if they are not one.
		public static AssetBundle CreateFromMemoryImmediate(byte[] binary) { return CreateFromMemoryImmediate(binary, ""); }

		internal static AssetBundle CreateFromMemoryImmediate(byte[] binary, string bundleName)
		{
			if (binary == null || binary.Length == 0)
			{
				Debug.LogError("AssetBundle.CreateFromMemoryImmediate: no data.");
				return null;
			}
			try
			{
				int start = binary.Length >= 3 && binary[0] == 0xEF && binary[1] == 0xBB && binary[2] == 0xBF ? 3 : 0;
				string json = Encoding.UTF8.GetString(binary, start, binary.Length - start);
				return FromJson(json, bundleName);
			}
			catch (Exception e)
			{
				Debug.LogError("Can't load AssetBundle " + bundleName + ": not a stand-in bundle (" + e.Message + ")");
				return null;
			}
		}

		// Reads the stand-in format (see the top of this file).
		public static AssetBundle FromJson(string json, string bundleName)
		{
			JsonData root = JsonMapper.ToObject(json);
			if (root == null || !root.IsObject || !Has(root, "assets") || !root["assets"].IsObject)
				throw new FormatException("no \"assets\" object");
			AssetBundle bundle = new AssetBundle();
			bundle.name = bundleName ?? "";
			JsonData assets = root["assets"];
			foreach (string key in assets.Keys)
			{
				JsonData e = assets[key];
				string type = e != null && e.IsObject && Has(e, "type") ? e["type"].ToString() : "Object";
				bundle.m_Entries.Add(new Entry { name = key, type = type, data = e });
			}
			if (Has(root, "mainAsset") && root["mainAsset"] != null) bundle.m_MainName = root["mainAsset"].ToString();
			return bundle;
		}

		static bool Has(JsonData o, string key) { return o != null && o.IsObject && o.Keys.Contains(key); }
		static string Str(JsonData o, string key) { return Has(o, key) && o[key] != null ? o[key].ToString() : null; }
		static int Int(JsonData o, string key, int def)
		{
			if (!Has(o, key) || o[key] == null) return def;
			JsonData v = o[key];
			if (v.IsInt) return (int)v;
			if (v.IsLong) return (int)(long)v;
			if (v.IsDouble) return (int)(double)v;
			int r;
			return int.TryParse(v.ToString(), out r) ? r : def;
		}
		static float Float(JsonData o, string key, float def)
		{
			if (!Has(o, key) || o[key] == null) return def;
			JsonData v = o[key];
			if (v.IsDouble) return (float)(double)v;
			if (v.IsInt) return (int)v;
			if (v.IsLong) return (long)v;
			float r;
			return float.TryParse(v.ToString(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out r) ? r : def;
		}

		Entry Find(string assetName)
		{
			if (assetName == null) return null;
			foreach (Entry e in m_Entries) if (e.name == assetName) return e;
			foreach (Entry e in m_Entries) if (string.Equals(e.name, assetName, StringComparison.OrdinalIgnoreCase)) return e;
			string shortName = ShortName(assetName);
			foreach (Entry e in m_Entries) if (string.Equals(ShortName(e.name), shortName, StringComparison.OrdinalIgnoreCase)) return e;
			return null;
		}

		static string ShortName(string n)
		{
			int slash = n.LastIndexOfAny(new[] { '/', '\\' });
			if (slash >= 0) n = n.Substring(slash + 1);
			int dot = n.LastIndexOf('.');
			return dot > 0 ? n.Substring(0, dot) : n;
		}

		Object Make(Entry e)
		{
			if (e.made) return e.asset;
			e.made = true;
			try
			{
				e.asset = Create(e);
			}
			catch (Exception ex)
			{
				Debug.LogError("AssetBundle " + name + ": cannot load \"" + e.name + "\" (" + e.type + "): " + ex.Message);
				e.asset = null;
			}
			if (e.asset != null && string.IsNullOrEmpty(e.asset.name)) e.asset.name = ShortName(e.name);
			return e.asset;
		}

		Object Create(Entry e)
		{
			JsonData d = e.data;
			string shortName = ShortName(e.name);
			switch (e.type)
			{
				case "GameObject":
				case "Prefab":
				{
					string resource = Str(d, "resource");
					if (resource != null) return Resources.Load(resource.TrimStart('@'), typeof(GameObject));
					if (!Has(d, "prefab")) throw new FormatException("no \"prefab\"");
					JsonData p = d["prefab"];
					string json = p.IsString ? (string)p : p.ToJson();
					return PrefabLoader.Load(json, shortName, "bundle " + name + ": " + e.name);
				}
				case "Texture2D":
				case "Texture":
				{
					Texture2D t = new Texture2D(Int(d, "width", 2), Int(d, "height", 2));
					t.name = shortName;
					string b64 = Str(d, "base64");
					if (b64 != null) t.LoadImage(Convert.FromBase64String(b64));
					return t;
				}
				case "Sprite":
				{
					Texture2D t = new Texture2D(Int(d, "width", 2), Int(d, "height", 2));
					t.name = shortName;
					string b64 = Str(d, "base64");
					if (b64 != null) t.LoadImage(Convert.FromBase64String(b64));
					Sprite s = Sprite.Create(t, new Rect(0f, 0f, t.width, t.height), new Vector2(0.5f, 0.5f));
					s.name = shortName;
					return s;
				}
				case "TextAsset":
				{
					string b64 = Str(d, "base64");
					byte[] bytes = b64 != null ? Convert.FromBase64String(b64) : Encoding.UTF8.GetBytes(Str(d, "text") ?? "");
					return MakeTextAsset(shortName, bytes);
				}
				case "AudioClip":
					return AudioClip.CreateBlank(shortName, Float(d, "length", 1f));
				case "Material":
				{
					Material m = new Material(Shader.Find(Str(d, "shader") ?? "Diffuse"));
					m.name = shortName;
					return m;
				}
				case "Font":
					return new Font(shortName);
				case "Shader":
					return Shader.Find(Str(d, "name") ?? shortName);
				case "Mesh":
				{
					Mesh m = new Mesh();
					m.name = shortName;
					return m;
				}
				default:
					throw new FormatException("unknown asset type \"" + e.type + "\"");
			}
		}

		static TextAsset MakeTextAsset(string assetName, byte[] bytes)
		{
			return new TextAsset(assetName, bytes);
		}

		// Converts what an entry made to the asked type, or null.
		static Object As(Object asset, Type type)
		{
			if (asset == null) return null;
			if (type == null || type.IsInstanceOfType(asset)) return asset;
			GameObject go = asset as GameObject;
			if (go != null && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
			Texture2D tex = asset as Texture2D;
			if (tex != null && type == typeof(Sprite))
				return Sprite.Create(tex, new Rect(0f, 0f, tex.width, tex.height), new Vector2(0.5f, 0.5f));
			Sprite sprite = asset as Sprite;
			if (sprite != null && sprite.texture != null && type.IsInstanceOfType(sprite.texture)) return sprite.texture;
			return null;
		}

		bool Usable(string what)
		{
			if (!m_Unloaded) return true;
			Debug.LogError("AssetBundle " + name + " has been unloaded; cannot " + what + ".");
			return false;
		}

		public Object mainAsset
		{
			get
			{
				if (!Usable("read mainAsset") || m_Entries.Count == 0) return null;
				Entry e = m_MainName != null ? Find(m_MainName) : m_Entries[0];
				return e != null ? Make(e) : null;
			}
		}

		public Object Load(string name) { return Load(name, typeof(Object)); }
		public Object Load(string name, Type type)
		{
			if (!Usable("load " + name)) return null;
			Entry e = Find(name);
			if (e == null) return null;
			return As(Make(e), type);
		}
		public T Load<T>(string name) where T : Object { return Load(name, typeof(T)) as T; }

		public Object[] LoadAll(Type type)
		{
			var result = new List<Object>();
			if (!Usable("load assets")) return result.ToArray();
			foreach (Entry e in m_Entries)
			{
				Object o = Make(e);
				if (o == null) continue;
				// LoadAll keeps the engine's rule: an asset is listed when it is of the type, or when
				// a GameObject holds a component of it. No Sprite is made from a texture here.
				if (type == null || type.IsInstanceOfType(o)) { result.Add(o); continue; }
				GameObject go = o as GameObject;
				if (go != null && typeof(Component).IsAssignableFrom(type))
				{
					Component c = go.GetComponent(type);
					if (c != null) result.Add(c);
				}
			}
			return result.ToArray();
		}

		// Unload(false) forgets the bundle and keeps what was loaded; Unload(true) also destroys it.
		public void Unload(bool unloadAllLoadedObjects)
		{
			if (m_Unloaded) return;
			m_Unloaded = true;
			foreach (Entry e in m_Entries)
			{
				if (unloadAllLoadedObjects && e.asset != null)
				{
					try { Object.DestroyImmediate(e.asset, true); }
					catch (Exception) { }
				}
				e.asset = null;
			}
		}
	}
}
