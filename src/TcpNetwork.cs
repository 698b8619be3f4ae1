using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;

/// <summary>
/// Master.network: a TCP client (client) and an optional listener (StartServer). The sockets run
/// on background threads; their events wait in a queue until the hidden Pump component on the
/// owner's GameObject hands them to the owner's OnNetworkClient on the main thread.
/// One connection carries one request: CONNECT, the text goes out with client.Send, the peer
/// answers and closes, then RECEIVE (the whole text, when any came) and DISCONNECT.
/// </summary>
public class TcpNetwork
{
	/// <summary>
	/// Seconds a connect may take before it counts as failed.
	/// </summary>
	public const int CONNECT_TIMEOUT = 10;

	/// <summary>
	/// Seconds without data before an open connection counts as broken.
	/// </summary>
	public const int RECEIVE_TIMEOUT = 30;

	struct NetEvent
	{
		public NETEVENT cmd;
		public string value;
		public bool connected;
		// The client connection the event belongs to; 0 for the listener's connections.
		public int session;
	}

	Master m_owner;
	Pump m_pump;
	TcpNetworkClient m_client;
	TcpListener m_listener = null;
	Queue<NetEvent> m_events = new Queue<NetEvent>();
	object m_lock = new object();

	public TcpNetwork(Master owner)
	{
		m_owner = owner;
		m_client = new TcpNetworkClient(this);

		m_pump = owner.gameObject.AddComponent<Pump>();
		m_pump.network = this;
	}

	public TcpNetworkClient client { get { return m_client; } }

	/// <summary>
	/// Starts connecting and returns at once; CONNECT (connected or not) follows on a later frame.
	/// A connection still open is closed first and its remaining events are dropped.
	/// </summary>
	public void Connect(string ip, int port)
	{
		m_client.Connect(ip, port);
	}

	/// <summary>
	/// Listens on every local address. Each accepted connection raises CONNECT, then RECEIVE with
	/// the text it sent up to its end, then DISCONNECT.
	/// </summary>
	public void StartServer(int port)
	{
		TcpListener listener = new TcpListener(IPAddress.Any, port);
		try {
			listener.Start();
		}
		catch (SocketException e) {
			Debug.LogError(string.Format("StartServer({0}) failed: {1}", port, e.Message));
			return;
		}

		lock (m_lock) {
			if (m_listener != null)
				m_listener.Stop();
			m_listener = listener;
		}

		Thread thread = new Thread(() => Accept(listener));
		thread.Name = "TcpNetwork.Accept";
		thread.IsBackground = true;
		thread.Start();
	}

	/// <summary>
	/// Closes the client connection and the listener; events not yet handed over are dropped.
	/// </summary>
	public void Close()
	{
		m_client.Close();
		lock (m_lock) {
			if (m_listener != null) {
				m_listener.Stop();
				m_listener = null;
			}
			m_events.Clear();
		}
	}

	/// <summary>
	/// Queues an event from any thread.
	/// </summary>
	internal void Post(NETEVENT cmd, string value, bool connected, int session)
	{
		NetEvent ev = new NetEvent();
		ev.cmd = cmd;
		ev.value = value;
		ev.connected = connected;
		ev.session = session;

		lock (m_lock) {
			m_events.Enqueue(ev);
		}
	}

	/// <summary>
	/// Reads up to the end of the stream. Null when the connection broke or timed out first.
	/// </summary>
	internal static string ReadToEnd(NetworkStream stream)
	{
		MemoryStream buffer = new MemoryStream();
		byte[] chunk = new byte[4096];
		try {
			stream.ReadTimeout = RECEIVE_TIMEOUT * 1000;
			int read;
			while ((read = stream.Read(chunk, 0, chunk.Length)) > 0)
				buffer.Write(chunk, 0, read);
		}
		catch (Exception) {
			return null;
		}
		return Encoding.UTF8.GetString(buffer.ToArray());
	}

	void Accept(TcpListener listener)
	{
		while (true) {
			TcpClient tcp;
			try {
				tcp = listener.AcceptTcpClient();
			}
			catch (Exception) {
				// Stopped.
				return;
			}

			Thread thread = new Thread(() => Serve(tcp));
			thread.Name = "TcpNetwork.Serve";
			thread.IsBackground = true;
			thread.Start();
		}
	}

	void Serve(TcpClient tcp)
	{
		string remote = string.Empty;
		try {
			remote = tcp.Client.RemoteEndPoint.ToString();
		}
		catch (Exception) {
		}
		Post(NETEVENT.CONNECT, remote, true, 0);

		string text = null;
		try {
			text = ReadToEnd(tcp.GetStream());
		}
		catch (Exception) {
		}
		tcp.Close();

		if (!string.IsNullOrEmpty(text))
			Post(NETEVENT.RECEIVE, text, true, 0);
		Post(NETEVENT.DISCONNECT, string.Empty, false, 0);
	}

	void Dispatch()
	{
		NetEvent[] events;
		lock (m_lock) {
			if (m_events.Count == 0)
				return;
			events = m_events.ToArray();
			m_events.Clear();
		}

		foreach (NetEvent ev in events) {
			// A client connection replaced or closed since it raised the event.
			if (ev.session != 0 && ev.session != m_client.Session)
				continue;
			if (m_owner == null)
				return;

			try {
				m_owner.RaiseNetworkClient(ev.cmd, ev.value, ev.connected);
			}
			catch (Exception e) {
				Debug.LogError(e.ToString());
			}
		}
	}

	/// <summary>
	/// Hidden helper on the owner's GameObject: drains the queue every frame, whatever Update the
	/// owner declares, and closes the sockets with the object.
	/// </summary>
	public class Pump : MonoBehaviour
	{
		[NonSerialized]
		public TcpNetwork network = null;

		bool IsMine { get { return network != null && ReferenceEquals(network.m_pump, this); } }

		void Update()
		{
			if (IsMine)
				network.Dispatch();
		}

		void OnDestroy()
		{
			if (IsMine)
				network.Close();
		}

		void OnApplicationQuit()
		{
			if (IsMine)
				network.Close();
		}
	}
}
