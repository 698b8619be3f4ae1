// Stand-in for the download server: HTTP with Info.json, the bundle lists with MD5s of the bytes served, the bundles (stand-in AssetBundle files) and the banner JSON.
//
// URLS (DownLoadServer from GlobalDatas + ...)
//   /Info.json                                   ServerInfo for UITitle (minClientVersionAnd ...)
//   /<target>/BundleInfoFile.txt                 JSON List<BundleFileInfo>, every bundle
//   /<target>/FirstPatchFile.txt                 the same for the first patch (see FirstPatch.txt)
//   /<target>/<DirectoryName>/<BundleName>.unity3d   a bundle file (<target> is android_1_1_0)
//   /banner/<file>                               files of the banner folder (BannerDates.json, ...)
//   /announcement.html                           the page ServerInfo.announcementURL names
//
// THE BUNDLE FOLDER RULE (stubs/GameServer/bundles, read at start and by the `reload` command)
//   bundles/<folder>/<name>.json      a stand-in bundle file (`{"assets":{...}}`, the format of
//                                     stubs/UnityEngine/AssetBundle.cs), served as it is; a JSON
//                                     view (`{"name":..,"components":..}`) instead is served as a
//                                     bundle holding that view as the GameObject asset <name>
//   bundles/<folder>/<name>.prefab    a view, served as a bundle holding it as asset <name>
//   bundles/<folder>/<name>.png|.jpg  an image, served as a bundle holding Texture2D <name>
//   bundles/<folder>/<name>.unity3d   served as it is
//   bundles/blank.txt                 lines "<folder>/<name> [type]" ('#' starts a comment): a
//                                     bundle holding one blank asset <name> of that type
//                                     (default Texture2D; AudioClip for folders bgm/sound/audio);
//                                     and lines "@<cards|lrigs|signi|units|spells> <folder>
//                                     [prefix] [suffix]" (prefix "-" for none): one such blank
//                                     Texture2D bundle named prefix + cardimg_id + suffix for
//                                     every card of that kind in
//                                     the client's CardUnit/CardSpell tables; type UnitObj
//                                     or CommonEffect gives instead a GameObject view <name>:
//                                     a unit (UnitObj with child Skeleton: SkeletonAnimation on
//                                     the shared skeleton JSON Resources/Spine/unit, and a
//                                     BoxCollider2D) or an effect (CommonEffect) with that code
//   bundles/FirstPatch.txt            optional lines "<folder>/<name>": the first patch list;
//                                     without it the first patch is every bundle
// Each gives the bundle android_<folder>_<name> (lower case) in directory <folder> (lower case), extension
// .unity3d, main asset <name>; MD5 is the lower-case hex MD5 of the bytes served, as
// FileMD5Helper computes it over the downloaded file. Bundles are served uncompressed, so the
// patch must run with Decompress false.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using LitJson;

public sealed class BundleFile
{
	public string folder;
	public string name;
	public string bundleName;
	public string fileExtension;
	public byte[] bytes;
	public string md5;
}

public sealed class DownloadServer
{
	public const string BUNDLE_EXTENSION = ".unity3d";

	readonly Settings m_settings;
	readonly Tables m_tables;
	HttpListener m_listener;
	volatile bool m_stopped;
	Dictionary<string, BundleFile> m_bundles = new Dictionary<string, BundleFile>();
	List<string> m_firstPatch = new List<string>();

	public DownloadServer(Settings settings, Tables tables)
	{
		m_settings = settings;
		m_tables = tables;
	}

	public int BundleCount { get { return m_bundles.Count; } }

	public void Start()
	{
		Reload();
		m_listener = new HttpListener();
		m_listener.Prefixes.Add(string.Format("http://{0}:{1}/", m_settings.downloadHost, m_settings.downloadPort));
		m_listener.Start();
		Thread t = new Thread(_Loop) { IsBackground = true, Name = "download" };
		t.Start();
	}

	public void Stop()
	{
		m_stopped = true;
		try { m_listener.Stop(); } catch (Exception) { }
	}

	#region bundles
	/// <summary>
	/// Rebuilds the bundle lists from the bundle folder.
	/// </summary>
	public void Reload()
	{
		Dictionary<string, BundleFile> bundles = new Dictionary<string, BundleFile>();
		string root = m_settings.bundlesDir;
		if (Directory.Exists(root))
		{
			foreach (string dir in Directory.GetDirectories(root).OrderBy(x => x, StringComparer.Ordinal))
			{
				string folder = Path.GetFileName(dir);
				foreach (string path in Directory.GetFiles(dir).OrderBy(x => x, StringComparer.Ordinal))
				{
					try
					{
						BundleFile b = _FromFile(folder, path);
						if (b != null)
							bundles[b.bundleName] = b;
					}
					catch (Exception e)
					{
						Console.Error.WriteLine("[download] skipped " + path + ": " + e.Message);
					}
				}
			}

			string blank = Path.Combine(root, "blank.txt");
			if (File.Exists(blank))
			{
				foreach (string[] parts in _Lines(blank))
				{
					if (parts[0].StartsWith("@"))
					{
						foreach (BundleFile art in _CardArt(parts))
						{
							if (!bundles.ContainsKey(art.bundleName))
								bundles[art.bundleName] = art;
						}
						continue;
					}
					int slash = parts[0].IndexOf('/');
					if (slash <= 0)
						continue;
					string folder = parts[0].Substring(0, slash);
					string name = parts[0].Substring(slash + 1);
					string type = parts.Length > 1 ? parts[1] : _DefaultType(folder);
					string ext = type == "AudioClip" ? ".wav" : type == "UnitObj" || type == "CommonEffect" ? ".prefab" : ".png";
					BundleFile b = _Make(folder, name, ext, _Blank(name, type));
					if (!bundles.ContainsKey(b.bundleName))
						bundles[b.bundleName] = b;
				}
			}
		}

		List<string> first = new List<string>();
		string firstPath = Path.Combine(root ?? string.Empty, "FirstPatch.txt");
		if (File.Exists(firstPath))
		{
			foreach (string[] parts in _Lines(firstPath))
			{
				string key = _BundleName(parts[0]);
				if (bundles.ContainsKey(key))
					first.Add(key);
			}
		}
		else
		{
			first.AddRange(bundles.Keys);
		}

		lock (this)
		{
			m_bundles = bundles;
			m_firstPatch = first;
		}
		Console.WriteLine(string.Format("[download] {0} bundles from {1} ({2} in the first patch)", bundles.Count, root, first.Count));
	}

	static IEnumerable<string[]> _Lines(string path)
	{
		foreach (string raw in File.ReadAllLines(path))
		{
			string line = raw;
			int hash = line.IndexOf('#');
			if (hash >= 0)
				line = line.Substring(0, hash);
			string[] parts = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length > 0)
				yield return parts;
		}
	}

	/// <summary>
	/// "folder/name" or a bundle name as the bundle name.
	/// </summary>
	static string _BundleName(string entry)
	{
		int slash = entry.IndexOf('/');
		if (slash > 0)
			return ("android_" + entry.Substring(0, slash) + "_" + entry.Substring(slash + 1)).ToLowerInvariant();
		return entry.ToLowerInvariant();
	}

	/// <summary>
	/// The blank card art of one "@kind folder [prefix] [suffix]" line.
	/// </summary>
	IEnumerable<BundleFile> _CardArt(string[] parts)
	{
		if (parts.Length < 2)
			yield break;
		string kind = parts[0].Substring(1).ToLowerInvariant();
		string folder = parts[1];
		string prefix = parts.Length > 2 && parts[2] != "-" ? parts[2] : string.Empty;
		string suffix = parts.Length > 3 ? parts[3] : string.Empty;
		HashSet<string> done = new HashSet<string>();
		List<JsonData> rows = new List<JsonData>(m_tables.AllRows("CardUnit"));
		rows.AddRange(m_tables.AllRows("CardSpell"));
		foreach (JsonData row in rows)
		{
			int cardKind = GameData.KindOf(Json.Int(row, "card_id", 0));
			bool take;
			switch (kind)
			{
			case "lrigs":	take = cardKind == ProtocolValue.KIND_LRIG;		break;
			case "signi":	take = cardKind == ProtocolValue.KIND_SIGN;		break;
			case "units":	take = cardKind == ProtocolValue.KIND_LRIG || cardKind == ProtocolValue.KIND_SIGN;	break;
			case "spells":	take = cardKind == ProtocolValue.KIND_ARTS || cardKind == ProtocolValue.KIND_SPELL;	break;
			default:		take = GameData.IsCardKind(cardKind);			break;
			}
			string img = Json.Str(row, "cardimg_id", string.Empty);
			if (!take || img.Length == 0)
				continue;
			string name = prefix + img + suffix;
			if (done.Add(name))
				yield return _Make(folder, name, ".png", _Blank(name, "Texture2D"));
		}
	}

	static string _DefaultType(string folder)
	{
		string f = folder.ToLowerInvariant();
		if (f == "bgm" || f.StartsWith("sound") || f.StartsWith("audio"))
			return "AudioClip";
		return "Texture2D";
	}

	static BundleFile _FromFile(string folder, string path)
	{
		string name = Path.GetFileNameWithoutExtension(path);
		string ext = Path.GetExtension(path).ToLowerInvariant();
		byte[] bytes = File.ReadAllBytes(path);
		switch (ext)
		{
		case ".unity3d":
			return _Make(folder, name, ".asset", bytes);
		case ".json":
		{
			JsonData root = JsonMapper.ToObject(Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'));
			if (Json.Has(root, "assets"))
				return _Make(folder, name, _MainExtension(root, name), bytes);
			return _Make(folder, name, ".prefab", _Wrap(name, "GameObject", "prefab", root));
		}
		case ".prefab":
		{
			JsonData view = JsonMapper.ToObject(Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'));
			return _Make(folder, name, ".prefab", _Wrap(name, "GameObject", "prefab", view));
		}
		case ".png":
		case ".jpg":
		case ".jpeg":
			return _Make(folder, name, ext, _Wrap(name, "Texture2D", "base64", Convert.ToBase64String(bytes)));
		}
		return null;
	}

	static string _MainExtension(JsonData root, string name)
	{
		JsonData assets = root["assets"];
		string type = null;
		foreach (string key in assets.Keys)
		{
			if (type == null || string.Equals(key, name, StringComparison.OrdinalIgnoreCase))
				type = Json.Str(assets[key], "type", "Object");
		}
		switch (type)
		{
		case "GameObject":
		case "Prefab":		return ".prefab";
		case "Texture2D":
		case "Texture":
		case "Sprite":		return ".png";
		case "AudioClip":	return ".wav";
		case "TextAsset":	return ".txt";
		}
		return ".asset";
	}

	static byte[] _Wrap(string name, string type, string field, JsonData value)
	{
		JsonData asset = Json.Obj();
		asset["type"] = type;
		asset[field] = value;
		return _Bundle(name, asset);
	}

	static byte[] _Blank(string name, string type)
	{
		if (type == "UnitObj" || type == "CommonEffect")
			return _Wrap(name, "GameObject", "prefab", _View(name, type));
		JsonData asset = Json.Obj();
		asset["type"] = type;
		return _Bundle(name, asset);
	}

	/// <summary>
	/// The plainest view of a unit or an effect with that code.
	/// </summary>
	static JsonData _View(string name, string type)
	{
		string json = type == "UnitObj"
			? "{\"name\":\"" + name + "\",\"components\":{\"UnitObj\":{\"_UnitSkeletonAni\":\"Skeleton\",\"_strUnitCode\":\"" + name + "\"}},"
				+ "\"children\":[{\"name\":\"Skeleton\",\"components\":{"
				+ "\"Spine.Unity.SkeletonAnimation\":{\"skeletonDataAsset\":{\"skeletonJSON\":\"Spine/unit\"}},"
				+ "\"BoxCollider2D\":{\"size\":[80,160],\"center\":[0,80]}}}]}"
			: "{\"name\":\"" + name + "\",\"components\":{\"CommonEffect\":{\"_strEffectCode\":\"" + name + "\"}}}";
		return JsonMapper.ToObject(json);
	}

	static byte[] _Bundle(string name, JsonData asset)
	{
		JsonData assets = Json.Obj();
		assets[name] = asset;
		JsonData root = Json.Obj();
		root["format"] = "standin-assetbundle/1";
		root["mainAsset"] = name;
		root["assets"] = assets;
		return Encoding.UTF8.GetBytes(root.ToJson());
	}

	static BundleFile _Make(string folder, string name, string fileExtension, byte[] bytes)
	{
		BundleFile b = new BundleFile();
		b.folder = folder.ToLowerInvariant();
		b.name = name;
		b.bundleName = ("android_" + folder + "_" + name).ToLowerInvariant();
		b.fileExtension = fileExtension;
		b.bytes = bytes;
		b.md5 = MD5Hex(bytes);
		return b;
	}

	/// <summary>
	/// Lower-case hex, as FileMD5Helper.GenerateFileMD5Upper returns it.
	/// </summary>
	public static string MD5Hex(byte[] bytes)
	{
		byte[] hash = MD5.HashData(bytes);
		StringBuilder sb = new StringBuilder(hash.Length * 2);
		foreach (byte b in hash)
			sb.Append(b.ToString("x2"));
		return sb.ToString();
	}

	/// <summary>
	/// The JSON List&lt;BundleFileInfo&gt; AssetBundleManager reads.
	/// </summary>
	string _List(IEnumerable<string> names)
	{
		JsonData list = Json.Arr();
		foreach (string key in names)
		{
			BundleFile b = m_bundles[key];
			JsonData j = Json.Obj();
			j["BundleName"] = b.bundleName;
			j["BundleExtension"] = BUNDLE_EXTENSION;
			j["FileName"] = b.name;
			j["FileExtension"] = b.fileExtension;
			j["DirectoryName"] = b.folder;
			j["Size"] = b.bytes.Length;
			j["MD5"] = b.md5;
			list.Add(j);
		}
		return list.ToJson();
	}
	#endregion

	#region http
	void _Loop()
	{
		while (!m_stopped)
		{
			HttpListenerContext ctx;
			try
			{
				ctx = m_listener.GetContext();
			}
			catch (Exception)
			{
				if (m_stopped)
					return;
				continue;
			}
			ThreadPool.QueueUserWorkItem(_ => _Serve(ctx));
		}
	}

	void _Serve(HttpListenerContext ctx)
	{
		string path = Uri.UnescapeDataString(ctx.Request.Url.AbsolutePath);
		int status = 200;
		try
		{
			byte[] body;
			string type;
			if (!_Route(path, out body, out type))
			{
				status = 404;
				body = Encoding.UTF8.GetBytes("404 Not Found: " + path);
				type = "text/plain; charset=utf-8";
			}
			ctx.Response.StatusCode = status;
			ctx.Response.ContentType = type;
			ctx.Response.ContentLength64 = body.Length;
			if (ctx.Request.HttpMethod != "HEAD")
				ctx.Response.OutputStream.Write(body, 0, body.Length);
		}
		catch (Exception e)
		{
			status = 500;
			Console.Error.WriteLine("[download] " + path + ": " + e.Message);
			try { ctx.Response.StatusCode = 500; } catch (Exception) { }
		}
		finally
		{
			try { ctx.Response.Close(); } catch (Exception) { }
		}
		// Bundles are many; only the other files and the failures are logged (all with GAME_LOG=full).
		if (status != 200 || m_settings.logFull || !path.EndsWith(BUNDLE_EXTENSION, StringComparison.OrdinalIgnoreCase))
			Console.WriteLine(string.Format("[download] {0} {1} {2}", ctx.Request.HttpMethod, path, status));
	}

	bool _Route(string path, out byte[] body, out string type)
	{
		body = null;
		type = "application/json; charset=utf-8";
		string[] parts = path.Trim('/').Split('/');

		if (path == "/Info.json")
		{
			body = Encoding.UTF8.GetBytes(_Info());
			return true;
		}
		if (path == "/announcement.html")
		{
			type = "text/html; charset=utf-8";
			body = Encoding.UTF8.GetBytes("<html><body><h1>Announcements</h1><p>No announcements.</p></body></html>");
			return true;
		}
		if (parts.Length >= 2 && parts[0] == "banner")
		{
			string file = Path.GetFullPath(Path.Combine(m_settings.bannerDir, string.Join("/", parts.Skip(1))));
			string root = Path.GetFullPath(m_settings.bannerDir) + Path.DirectorySeparatorChar;
			if (!file.StartsWith(root, StringComparison.Ordinal) || !File.Exists(file))
				return false;
			body = File.ReadAllBytes(file);
			return true;
		}

		lock (this)
		{
			if (parts.Length == 2 && parts[1] == "BundleInfoFile.txt")
			{
				type = "text/plain; charset=utf-8";
				body = Encoding.UTF8.GetBytes(_List(m_bundles.Keys.OrderBy(x => x, StringComparer.Ordinal)));
				return true;
			}
			if (parts.Length == 2 && parts[1] == "FirstPatchFile.txt")
			{
				type = "text/plain; charset=utf-8";
				body = Encoding.UTF8.GetBytes(_List(m_firstPatch));
				return true;
			}
			if (parts.Length == 3 && parts[2].EndsWith(BUNDLE_EXTENSION, StringComparison.OrdinalIgnoreCase))
			{
				string key = parts[2].Substring(0, parts[2].Length - BUNDLE_EXTENSION.Length).ToLowerInvariant();
				BundleFile b;
				if (!m_bundles.TryGetValue(key, out b) || !string.Equals(b.folder, parts[1], StringComparison.OrdinalIgnoreCase))
					return false;
				type = "application/octet-stream";
				body = b.bytes;
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The ServerInfo fields UITitle and UIPopupAnnouncement read.
	/// </summary>
	string _Info()
	{
		JsonData j = Json.Obj();
		j["minClientVersionAnd"] = m_settings.minClientVersion;
		j["updateTitle"] = "Update";
		j["updateMessage"] = "A new version of the game is available.";
		j["andriodAppPath"] = "market://details?id=jp.example.standin";
		j["announcementURL"] = m_settings.downloadServer + "/announcement.html";
		return j.ToJson();
	}
	#endregion
}
