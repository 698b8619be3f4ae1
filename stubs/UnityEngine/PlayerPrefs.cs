// Stand-in for the Unity engine: PlayerPrefs, kept in a JSON file under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using LitJson;

namespace UnityEngine
{
	// The file is <persistentDataPath>/PlayerPrefs.json: { "key": {"t":"i"|"f"|"s", "v":"text"} ... }.
	// It is read on first use and written on every Set/Delete and on Save().
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.json";

		struct Entry
		{
			public char type;
			public string value;
		}

		static readonly object s_Lock = new object();
		static Dictionary<string, Entry> s_Values;

		public static string filePath { get { return Path.Combine(Application.persistentDataPath, FileName); } }

		static Dictionary<string, Entry> Values
		{
			get
			{
				if (s_Values == null) s_Values = Read();
				return s_Values;
			}
		}

		static Dictionary<string, Entry> Read()
		{
			var values = new Dictionary<string, Entry>();
			try
			{
				string path = filePath;
				if (!File.Exists(path)) return values;
				JsonData root = JsonMapper.ToObject(File.ReadAllText(path, Encoding.UTF8));
				if (root == null || !root.IsObject) return values;
				foreach (string key in root.Keys)
				{
					JsonData e = root[key];
					if (e == null || !e.IsObject) continue;
					string t = e.ContainsKey("t") ? (string)e["t"] : "s";
					string v = e.ContainsKey("v") && e["v"] != null ? (string)e["v"] : "";
					values[key] = new Entry { type = string.IsNullOrEmpty(t) ? 's' : t[0], value = v };
				}
			}
			catch (Exception ex)
			{
				Console.Error.WriteLine("[PlayerPrefs] cannot read " + filePath + ": " + ex.Message);
			}
			return values;
		}

		static void Write()
		{
			try
			{
				var sb = new StringBuilder();
				var writer = new JsonWriter(sb);
				writer.PrettyPrint = true;
				writer.WriteObjectStart();
				foreach (KeyValuePair<string, Entry> kv in Values)
				{
					writer.WritePropertyName(kv.Key);
					writer.WriteObjectStart();
					writer.WritePropertyName("t");
					writer.Write(kv.Value.type.ToString());
					writer.WritePropertyName("v");
					writer.Write(kv.Value.value);
					writer.WriteObjectEnd();
				}
				writer.WriteObjectEnd();
				string path = filePath;
				Directory.CreateDirectory(Path.GetDirectoryName(path));
				string tmp = path + ".tmp";
				File.WriteAllText(tmp, sb.ToString(), new UTF8Encoding(false));
				File.Move(tmp, path, true);
			}
			catch (Exception ex)
			{
				Console.Error.WriteLine("[PlayerPrefs] cannot write " + filePath + ": " + ex.Message);
			}
		}

		static void Set(string key, char type, string value)
		{
			lock (s_Lock)
			{
				Values[key] = new Entry { type = type, value = value };
				// Unity keeps changes in memory and writes them to disk on Save or when the
				// application quits, but this stub rewrites the whole file, with every key, on
				// each Set and on DeleteAll.
				Write();
			}
		}

		static bool TryGet(string key, out Entry entry)
		{
			lock (s_Lock)
			{
				return Values.TryGetValue(key ?? "", out entry);
			}
		}

		public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, 's', value ?? ""); }

		// As in Unity, a key stored with another type reads as the default.
		public static int GetInt(string key, int defaultValue)
		{
			Entry e;
			int v;
			if (TryGet(key, out e) && e.type == 'i' && int.TryParse(e.value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v)) return v;
			return defaultValue;
		}
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static float GetFloat(string key, float defaultValue)
		{
			Entry e;
			float v;
			if (TryGet(key, out e) && e.type == 'f' && float.TryParse(e.value, NumberStyles.Float, CultureInfo.InvariantCulture, out v)) return v;
			return defaultValue;
		}
		public static string GetString(string key, string defaultValue)
		{
			Entry e;
			if (TryGet(key, out e) && e.type == 's') return e.value;
			return defaultValue;
		}
		public static string GetString(string key) { return GetString(key, ""); }

		public static bool HasKey(string key)
		{
			Entry e;
			return TryGet(key, out e);
		}
		public static void DeleteAll()
		{
			lock (s_Lock)
			{
				Values.Clear();
				Write();
			}
		}

		// For a host or a test: forget what is in memory and read the file again on next use.
		public static void Reload()
		{
			lock (s_Lock)
			{
				s_Values = null;
			}
		}
	}
}
