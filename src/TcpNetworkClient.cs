using System;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// Master.network.client: the outgoing connection. Connecting and reading run on a background
/// thread; events go to the owning TcpNetwork's queue.
/// </summary>
public class TcpNetworkClient
{
	TcpNetwork m_network;
	object m_lock = new object();
	TcpClient m_tcp = null;
	NetworkStream m_stream = null;
	// Numbers the connections, so that events of a replaced one can be told apart.
	int m_session = 0;

	internal TcpNetworkClient(TcpNetwork network)
	{
		m_network = network;
	}

	internal int Session { get { lock (m_lock) { return m_session; } } }

	/// <summary>
	/// Sends the text as UTF-8. Unless more is true, the sending side is then shut, which tells
	/// the peer that the request is complete; the reply is read up to the peer's close.
	/// </summary>
	public void Send(string text, bool more)
	{
		TcpClient tcp;
		NetworkStream stream;
		lock (m_lock) {
			tcp = m_tcp;
			stream = m_stream;
		}
		if (stream == null) {
			Debug.LogError("TcpNetworkClient.Send: not connected");
			return;
		}

		byte[] data = Encoding.UTF8.GetBytes(text ?? string.Empty);
		try {
			stream.Write(data, 0, data.Length);
			// The peer answers once the text is whole, so the reader thread may already have read
			// the reply and closed tcp: under the lock it takes first, shut only an open one.
			lock (m_lock) {
				if (!more && m_tcp == tcp)
					tcp.Client.Shutdown(SocketShutdown.Send);
			}
		}
		catch (Exception e) {
			Debug.LogError("TcpNetworkClient.Send: " + e.Message);
			// The reader thread then ends and raises DISCONNECT.
			tcp.Close();
		}
	}

	internal void Connect(string ip, int port)
	{
		int session;
		lock (m_lock) {
			CloseConnection();
			session = ++m_session;
		}

		Thread thread = new Thread(() => Run(ip, port, session));
		thread.Name = "TcpNetworkClient";
		thread.IsBackground = true;
		thread.Start();
	}

	internal void Close()
	{
		lock (m_lock) {
			CloseConnection();
			++m_session;
		}
	}

	void CloseConnection()
	{
		if (m_tcp != null)
			m_tcp.Close();
		m_tcp = null;
		m_stream = null;
	}

	void Run(string ip, int port, int session)
	{
		TcpClient tcp = new TcpClient();
		try {
			Task task = tcp.ConnectAsync(ip, port);
			if (!task.Wait(TcpNetwork.CONNECT_TIMEOUT * 1000))
				throw new TimeoutException();
		}
		catch (Exception) {
			tcp.Close();
			m_network.Post(NETEVENT.CONNECT, string.Empty, false, session);
			return;
		}

		NetworkStream stream;
		lock (m_lock) {
			if (session != m_session) {
				tcp.Close();
				return;
			}
			m_tcp = tcp;
			m_stream = stream = tcp.GetStream();
		}
		m_network.Post(NETEVENT.CONNECT, string.Empty, true, session);

		// Null when the connection broke, timed out or was closed here.
		string text = TcpNetwork.ReadToEnd(stream);

		lock (m_lock) {
			if (m_tcp == tcp) {
				m_tcp = null;
				m_stream = null;
			}
		}
		tcp.Close();

		if (!string.IsNullOrEmpty(text))
			m_network.Post(NETEVENT.RECEIVE, text, true, session);
		m_network.Post(NETEVENT.DISCONNECT, string.Empty, false, session);
	}
}
