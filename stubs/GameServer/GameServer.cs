// Stand-in for the game server: the TCP loop (one request a connection, "rhp:" AES packets) and the dispatch of each cmd to its handler.
//
// FRAMING (what a client must send and gets back)
// - The client connects, writes one request and waits; the server answers and closes the socket.
// - The request is the UTF-8 text NetManager.Send passes to network.client.Send: a JSON object, or
//   "rhp:" + Base64(AES-CBC ciphertext of that JSON) when GlobalDatas packetEncrypt is on and the
//   request kind is encrypted. No length prefix and no terminator are needed.
// - The server reads until the request is complete: a JSON object whose braces balance (outside
//   strings), or an "rhp:" text whose Base64 part decrypts to such an object. It also stops at a
//   '\n', '\r' or '\0' after the text (a terminator a transport may append; it is dropped), when the
//   client shuts down its sending side, or after READ_IDLE_MS without new bytes.
// - The reply is the JSON text of the X_SC the client parses, with no terminator, encrypted as
//   "rhp:" + Base64 exactly when the request was. Then the server shuts down its side and closes,
//   which the client sees as the end of the reply (NETEVENT.RECEIVE, then DISCONNECT).
// - An error is `{"code":N,"cmd":"error"}` (N from ErrorCode), encrypted by the same rule.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using LitJson;

public sealed class GameServer
{
	const int FIRST_BYTE_MS = 10000;
	const int READ_IDLE_MS = 2000;
	const int MAX_REQUEST = 4 * 1024 * 1024;

	readonly Settings m_settings;
	readonly State m_state;
	readonly GameData m_data;
	readonly AESCipher m_aes;
	TcpListener m_listener;
	volatile bool m_stopped;

	/// <summary>
	/// Print every request and reply in full (GAME_LOG=full), else one line per request.
	/// </summary>
	public bool LogFull;

	public GameServer(Settings settings, State state, GameData data)
	{
		m_settings = settings;
		m_state = state;
		m_data = data;
		// As NetManager.Init: the key setting is both the key and the IV.
		m_aes = new AESCipher(settings.encryptKey, settings.encryptKey);
	}

	public void Start()
	{
		// No ReuseAddress: on Linux it also sets SO_REUSEPORT, and a second server on the port would
		// then share the connections instead of failing to start.
		m_listener = new TcpListener(m_settings.gameAddress, m_settings.gamePort);
		m_listener.Start();
		Thread t = new Thread(_AcceptLoop) { IsBackground = true, Name = "game-accept" };
		t.Start();
	}

	public void Stop()
	{
		m_stopped = true;
		try { m_listener.Stop(); } catch (Exception) { }
	}

	void _AcceptLoop()
	{
		while (!m_stopped)
		{
			Socket socket;
			try
			{
				socket = m_listener.AcceptSocket();
			}
			catch (Exception)
			{
				if (m_stopped)
					return;
				continue;
			}
			// A thread each: a connection may wait seconds for its bytes, which would starve the pool.
			new Thread(() => _Serve(socket)) { IsBackground = true, Name = "game-conn" }.Start();
		}
	}

	void _Serve(Socket socket)
	{
		try
		{
			socket.NoDelay = true;
			string text = ReadRequest(socket, m_aes);
			if (text == null)
				return;
			string reply = Handle(text);
			byte[] bytes = Encoding.UTF8.GetBytes(reply);
			int sent = 0;
			while (sent < bytes.Length)
				sent += socket.Send(bytes, sent, bytes.Length - sent, SocketFlags.None);
			socket.Shutdown(SocketShutdown.Send);
			// Lets the client read to the end before the socket goes away.
			byte[] drain = new byte[256];
			DateTime until = DateTime.UtcNow.AddSeconds(2);
			while (DateTime.UtcNow < until && socket.Poll(100 * 1000, SelectMode.SelectRead))
			{
				if (socket.Receive(drain) <= 0)
					break;
			}
		}
		catch (Exception e)
		{
			Console.Error.WriteLine("[game] connection failed: " + e.Message);
		}
		finally
		{
			try { socket.Close(); } catch (Exception) { }
		}
	}

	/// <summary>
	/// Reads one request by the framing rule above; null when nothing came.
	/// </summary>
	public static string ReadRequest(Socket socket, AESCipher aes)
	{
		MemoryStream buffer = new MemoryStream();
		byte[] chunk = new byte[8192];
		while (buffer.Length < MAX_REQUEST)
		{
			int wait = buffer.Length == 0 ? FIRST_BYTE_MS : READ_IDLE_MS;
			if (!socket.Poll(wait * 1000, SelectMode.SelectRead))
				break;
			int n = socket.Receive(chunk);
			if (n <= 0)
				break;
			buffer.Write(chunk, 0, n);
			if (IsComplete(Encoding.UTF8.GetString(buffer.GetBuffer(), 0, (int)buffer.Length), aes))
				break;
		}
		if (buffer.Length == 0)
			return null;
		return Clean(Encoding.UTF8.GetString(buffer.GetBuffer(), 0, (int)buffer.Length));
	}

	/// <summary>
	/// The text without a byte-order mark, surrounding white space and anything from a terminator on.
	/// </summary>
	public static string Clean(string text)
	{
		text = text.TrimStart('\uFEFF', ' ', '\t', '\r', '\n');
		int end = text.IndexOfAny(new char[] { '\n', '\r', '\0' });
		if (end >= 0)
			text = text.Substring(0, end);
		return text.Trim();
	}

	public static bool IsComplete(string text, AESCipher aes)
	{
		string t = text.TrimStart('\uFEFF', ' ', '\t', '\r', '\n');
		if (t.Length == 0)
			return false;
		if (t.IndexOfAny(new char[] { '\n', '\r', '\0' }) >= 0)
			return true;
		if (t.StartsWith("rhp:", StringComparison.Ordinal))
		{
			string b64 = t.Substring(4).Trim();
			if (b64.Length < 4 || b64.Length % 4 != 0)
				return false;
			try
			{
				return IsCompleteJson(aes.Decrypt(b64));
			}
			catch (Exception)
			{
				return false;
			}
		}
		return IsCompleteJson(t);
	}

	/// <summary>
	/// A JSON object whose outer braces have closed (braces inside strings do not count).
	/// </summary>
	public static bool IsCompleteJson(string t)
	{
		if (t == null)
			return false;
		t = t.Trim();
		if (t.Length == 0 || t[0] != '{')
			return false;
		int depth = 0;
		bool inString = false;
		for (int i = 0; i < t.Length; ++i)
		{
			char c = t[i];
			if (inString)
			{
				if (c == '\\')
					++i;
				else if (c == '"')
					inString = false;
				continue;
			}
			if (c == '"')
				inString = true;
			else if (c == '{' || c == '[')
				++depth;
			else if (c == '}' || c == ']')
			{
				--depth;
				if (depth == 0)
					return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The reply text for one request text.
	/// </summary>
	public string Handle(string text)
	{
		bool encrypted = text.StartsWith("rhp:", StringComparison.Ordinal);
		string json = text;
		JsonData reply;
		string cmd = "?";
		try
		{
			if (encrypted)
				json = m_aes.Decrypt(text.Substring(4).Trim());
			JsonData body = JsonMapper.ToObject(json);
			if (body == null || !body.IsObject)
				throw new GameError(ErrorCode.BAD_REQUEST, "not a JSON object");
			cmd = Json.Str(body, "cmd", string.Empty);
			reply = Dispatch(cmd, body);
		}
		catch (GameError e)
		{
			reply = ErrorReply(e.Code);
			Console.WriteLine(string.Format("[game] {0}: error {1} ({2})", cmd, e.Code, e.Message));
		}
		catch (Exception e)
		{
			reply = ErrorReply(ErrorCode.BAD_REQUEST);
			Console.WriteLine(string.Format("[game] {0}: error {1} ({2}: {3})", cmd, ErrorCode.BAD_REQUEST, e.GetType().Name, e.Message));
		}

		string result = reply.ToJson();
		if (LogFull)
			Console.WriteLine("[game] <- " + json + "\n[game] -> " + result);
		return encrypted ? "rhp:" + m_aes.Encrypt(result) : result;
	}

	public static JsonData ErrorReply(int code)
	{
		JsonData r = Json.Obj();
		r["code"] = code;
		r["cmd"] = Repo_ERROR;
		return r;
	}

	/// <summary>
	/// ReceiveBase.ERROR_STRING: a reply with this cmd is a failure.
	/// </summary>
	const string Repo_ERROR = "error";

	/// <summary>
	/// Runs the handler of cmd. A session command needs the uid and login_key that the last login
	/// of that account issued.
	/// </summary>
	public JsonData Dispatch(string cmd, JsonData body)
	{
		Handlers.Entry entry;
		if (!Handlers.Table.TryGetValue(cmd, out entry))
			throw new GameError(ErrorCode.UNKNOWN_COMMAND, "unknown cmd \"" + cmd + "\"");

		Request r = new Request { Cmd = cmd, Body = body, S = m_state, D = m_data, Config = m_settings };
		lock (m_state.Lock)
		{
			r.Now = DateTime.Now;
			if (entry.session)
			{
				long uid = Json.Long(body, "uid", -1);
				Account a = m_state.ByUid(uid);
				string key = Json.Str(body, "login_key", string.Empty);
				if (a == null || a.loginKey.Length == 0 || a.loginKey != key)
					throw new GameError(ErrorCode.BAD_SESSION, "no session for uid " + uid);
				r.A = a;
			}
			JsonData reply = entry.fn(r);
			if (!LogFull)
				Console.WriteLine(string.Format("[game] {0}: ok{1}", cmd, r.A != null ? " (uid " + r.A.uid + ")" : string.Empty));
			return reply;
		}
	}
}
