// Stand-in for the game server and the download server: the start (settings from the client's GlobalDatas.xml, both servers, the console) and the stop (Ctrl-C, stdin closed, `quit`).
//
// START
//   dotnet run --project stubs/GameServer [-- <Resources folder>] [--tables DIR] [--bundles DIR]
//       [--banner DIR] [--seed N] [--battle KIND] [--no-stdin] [--log]
// The Resources folder (the one holding GlobalDatas.xml) is the argument, else GAME_RESOURCES,
// else src/Resources found upward from the working folder or the program's folder. Environment:
// GAME_TABLES, GAME_BUNDLES, GAME_BANNER, GAME_SEED, GAME_BATTLE_KIND, GAME_LOG=full.
// Console commands: battle <0|1|2|3>, mail <uid> <item or card id> [count], accounts, reload, quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;
using System.Xml;

/// <summary>
/// What both servers read from GlobalDatas.xml and GlobalConstant.xml, and where their files are.
/// </summary>
public sealed class Settings
{
	public string resourcesDir;
	public IPAddress gameAddress = IPAddress.Loopback;
	public int gamePort;
	public string downloadServer;
	public string downloadHost = "127.0.0.1";
	public int downloadPort;
	public string encryptKey = string.Empty;
	public bool packetEncrypt;
	public int timeOut;

	public string tablesDir;
	public string bundlesDir;
	public string bannerDir;
	public int seed;
	public int battleKind;
	public bool readStdin = true;
	public bool logFull;

	/// <summary>
	/// Info.json minClientVersionAnd and the lowest version login accepts; not above
	/// CurrentBundleVersion.version (1.1.0).
	/// </summary>
	public string minClientVersion = "1.0.0";

	public Limits limits = new Limits();

	public static Settings Load(string[] args)
	{
		Settings s = new Settings();
		string resources = null;
		s.seed = Environment.TickCount;
		s.battleKind = ProtocolValue.BATTLE_PRELIMINARY;
		s.tablesDir = Environment.GetEnvironmentVariable("GAME_TABLES");
		s.bundlesDir = Environment.GetEnvironmentVariable("GAME_BUNDLES");
		s.bannerDir = Environment.GetEnvironmentVariable("GAME_BANNER");
		s.logFull = Environment.GetEnvironmentVariable("GAME_LOG") == "full";
		int n;
		if (int.TryParse(Environment.GetEnvironmentVariable("GAME_SEED"), out n))
			s.seed = n;
		if (int.TryParse(Environment.GetEnvironmentVariable("GAME_BATTLE_KIND"), out n))
			s.battleKind = n;

		for (int i = 0; i < args.Length; ++i)
		{
			string next = i + 1 < args.Length ? args[i + 1] : null;
			switch (args[i])
			{
			case "--tables":	s.tablesDir = next; ++i;	break;
			case "--bundles":	s.bundlesDir = next; ++i;	break;
			case "--banner":	s.bannerDir = next; ++i;	break;
			case "--seed":		s.seed = int.Parse(next, CultureInfo.InvariantCulture); ++i;		break;
			case "--battle":	s.battleKind = int.Parse(next, CultureInfo.InvariantCulture); ++i;	break;
			case "--no-stdin":	s.readStdin = false;		break;
			case "--log":		s.logFull = true;			break;
			default:			resources = args[i];		break;
			}
		}

		s.resourcesDir = resources ?? Environment.GetEnvironmentVariable("GAME_RESOURCES") ?? FindResources();
		if (s.resourcesDir == null || !File.Exists(Path.Combine(s.resourcesDir, "GlobalDatas.xml")))
			throw new FileNotFoundException("GlobalDatas.xml not found (give the Resources folder as the argument or in GAME_RESOURCES)", s.resourcesDir);
		s.resourcesDir = Path.GetFullPath(s.resourcesDir);
		s._ReadGlobalDatas(Path.Combine(s.resourcesDir, "GlobalDatas.xml"));
		string gc = Path.Combine(s.resourcesDir, "GlobalConstant.xml");
		if (File.Exists(gc))
			s._ReadGlobalConstant(gc);

		if (string.IsNullOrEmpty(s.tablesDir))
		{
			string tables = Path.Combine(s.resourcesDir, "Tables");
			s.tablesDir = Directory.Exists(tables) ? tables : s.resourcesDir;
		}
		string home = FindHome(s.resourcesDir);
		if (string.IsNullOrEmpty(s.bundlesDir))
			s.bundlesDir = Path.Combine(home, "bundles");
		if (string.IsNullOrEmpty(s.bannerDir))
			s.bannerDir = Path.Combine(home, "banner");
		return s;
	}

	/// <summary>
	/// src/Resources holding GlobalDatas.xml, upward from the working folder or the program's.
	/// </summary>
	static string FindResources()
	{
		foreach (string start in new string[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
		{
			for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
			{
				string candidate = Path.Combine(d.FullName, "src", "Resources");
				if (File.Exists(Path.Combine(candidate, "GlobalDatas.xml")))
					return candidate;
				if (d.Name == "Resources" && File.Exists(Path.Combine(d.FullName, "GlobalDatas.xml")))
					return d.FullName;
			}
		}
		return null;
	}

	/// <summary>
	/// The stand-in's own folder (stubs/GameServer, the one with GameServer.csproj): beside the
	/// program, else from the Resources folder (src/Resources → ../../stubs/GameServer).
	/// </summary>
	static string FindHome(string resourcesDir)
	{
		for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
		{
			if (File.Exists(Path.Combine(d.FullName, "GameServer.csproj")))
				return d.FullName;
		}
		return Path.GetFullPath(Path.Combine(resourcesDir, "..", "..", "stubs", "GameServer"));
	}

	static string Text(XmlNode parent, string name)
	{
		XmlNode n = parent.SelectSingleNode(name);
		return n != null ? n.InnerText.Trim() : null;
	}

	void _ReadGlobalDatas(string path)
	{
		XmlDocument doc = new XmlDocument();
		doc.Load(path);
		XmlNode root = doc.DocumentElement;
		encryptKey = Text(root, "encryptKey") ?? string.Empty;
		packetEncrypt = string.Equals(Text(root, "packetEncrypt"), "true", StringComparison.OrdinalIgnoreCase);
		int.TryParse(Text(root, "timeOut"), out timeOut);
		int selected;
		int.TryParse(Text(root, "SelectedServer") ?? "0", out selected);
		XmlNodeList servers = root.SelectNodes("ServerList/ServerInfo");
		if (selected < 0 || selected >= servers.Count)
			throw new InvalidDataException("GlobalDatas.xml: SelectedServer " + selected + " is not in ServerList");
		XmlNode server = servers[selected];

		IPAddress ip;
		if (IPAddress.TryParse(Text(server, "GameServerIP") ?? string.Empty, out ip))
			gameAddress = ip;
		gamePort = int.Parse(Text(server, "GameServerPort"), CultureInfo.InvariantCulture);
		downloadServer = (Text(server, "DownLoadServer") ?? string.Empty).TrimEnd('/');
		Uri uri = new Uri(downloadServer);
		downloadHost = uri.Host;
		downloadPort = uri.Port;
	}

	void _ReadGlobalConstant(string path)
	{
		XmlDocument doc = new XmlDocument();
		doc.Load(path);
		XmlNode root = doc.DocumentElement;
		foreach (var field in typeof(Limits).GetFields())
		{
			string text = Text(root, field.Name);
			if (text == null)
				continue;
			if (field.FieldType == typeof(int))
				field.SetValue(limits, int.Parse(text, CultureInfo.InvariantCulture));
			else if (field.FieldType == typeof(float))
				field.SetValue(limits, float.Parse(text, CultureInfo.InvariantCulture));
		}
	}
}

public static class Program
{
	static readonly ManualResetEventSlim s_stop = new ManualResetEventSlim(false);

	public static int Main(string[] args)
	{
		Settings settings;
		try
		{
			settings = Settings.Load(args);
		}
		catch (Exception e)
		{
			Console.Error.WriteLine("GameServer: " + e.Message);
			return 2;
		}

		Tables tables = Tables.Load(settings.tablesDir);
		GameData data = new GameData(tables, settings.limits, new Random(settings.seed));
		State state = new State();
		state.battleKind = settings.battleKind;
		state.battleEnd = DateTime.Now.Date.AddDays(7);

		GameServer game = new GameServer(settings, state, data) { LogFull = settings.logFull };
		DownloadServer download = new DownloadServer(settings, tables);
		try
		{
			game.Start();
			download.Start();
		}
		catch (Exception e)
		{
			Console.Error.WriteLine("GameServer: cannot start: " + e.Message);
			return 1;
		}

		Console.WriteLine(string.Format("[game] {0}:{1} (packetEncrypt {2}), settings {3}", settings.gameAddress, settings.gamePort, settings.packetEncrypt, settings.resourcesDir));
		Console.WriteLine(string.Format("[data] {0} tables from {1}{2}", tables.Count, settings.tablesDir, tables.Count == 0 ? " (none: the built-in set)" : string.Empty));
		Console.WriteLine(string.Format("[download] {0}", settings.downloadServer));
		Console.WriteLine("ready");

		Console.CancelKeyPress += (sender, e) => { e.Cancel = true; s_stop.Set(); };
		using (PosixSignalRegistration.Create(PosixSignal.SIGTERM, ctx => { ctx.Cancel = true; s_stop.Set(); }))
		{
			if (settings.readStdin)
			{
				Thread console = new Thread(() => _Console(state, data, download)) { IsBackground = true, Name = "console" };
				console.Start();
			}
			s_stop.Wait();
		}

		game.Stop();
		download.Stop();
		Console.WriteLine("stopped");
		return 0;
	}

	/// <summary>
	/// Reads console commands until stdin closes or `quit`.
	/// </summary>
	static void _Console(State state, GameData data, DownloadServer download)
	{
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] w = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0)
				continue;
			try
			{
				switch (w[0])
				{
				case "quit":
				case "exit":
					s_stop.Set();
					return;
				case "battle":
					lock (state.Lock)
					{
						state.battleKind = int.Parse(w[1], CultureInfo.InvariantCulture);
						state.battleEnd = DateTime.Now.Date.AddDays(7);
					}
					Console.WriteLine("battle kind " + state.battleKind + " until " + Json.Date(state.battleEnd));
					break;
				case "mail":
					lock (state.Lock)
					{
						Account a = state.ByUid(long.Parse(w[1], CultureInfo.InvariantCulture));
						if (a == null)
						{
							Console.WriteLine("no account " + w[1]);
							break;
						}
						int kind = int.Parse(w[2], CultureInfo.InvariantCulture);
						int count = w.Length > 3 ? int.Parse(w[3], CultureInfo.InvariantCulture) : 1;
						Mail m = state.SendMail(a, "Admin", kind, count);
						Console.WriteLine("mail " + m.idx + " to " + a.uid);
					}
					break;
				case "accounts":
					lock (state.Lock)
					{
						foreach (Account a in state.Accounts)
							Console.WriteLine(string.Format("{0} {1} nick={2} id={3} lv={4} sp={5} wm={6} ena={7} cards={8} mails={9}", a.uid, a.csCode, a.nick, a.id, a.level, a.sp, a.wm, a.ena, a.cards.Count, a.mails.Count));
					}
					break;
				case "reload":
					download.Reload();
					break;
				default:
					Console.WriteLine("commands: battle <0 preliminary|1 final|2 time attack|3 none>, mail <uid> <item or card id> [count], accounts, reload, quit");
					break;
				}
			}
			catch (Exception e)
			{
				Console.WriteLine("? " + e.Message);
			}
		}
		s_stop.Set();
	}
}
