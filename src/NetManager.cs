/*
 * Queues requests and sends them one at a time, opening a fresh connection for each. Send builds
 * the payload, optionally encrypts it and queues it, then ProcessSendBuffer starts a connect for
 * the head of the queue. OnNetworkClient sends the packet on CONNECT, stores the reply on RECEIVE
 * and updates the state on DISCONNECT. Update then decrypts the reply, passes it to the handler of
 * m_curReq and clears m_curReq, so the next queued packet goes out once the state is back to
 * DISCONNECTED. Failed or dropped connections pause the loop behind a message box whose callback
 * retries.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class NetManager : Master
{
	static NetManager	s_instance = null;
	/// <summary>
	/// Uses an existing scene instance or instantiates the resource prefab; Init runs only when the
	/// static field is still empty.
	/// </summary>
	public static NetManager Instance {
		get {
			if( null == s_instance ) {
				s_instance = UnityEngine.Object.FindObjectOfType(typeof(NetManager)) as NetManager;
				
				if( null == s_instance ) {
					GameObject go = UnityEngine.Object.Instantiate( Resources.Load("[NetManager]") ) as GameObject;
					s_instance = go.GetComponent<NetManager>();
				}
				s_instance.Init();
			}
			return s_instance;
		}
	}

	public int retryCount;
	public static bool s_showLoadingProgress = true;

	public NET_STATE		m_netState = NET_STATE.DISCONNECTED;
	public AESCipher		m_aesChipter = null;
	Queue<PacketData>		m_sendQueue = new Queue<PacketData>();
	Queue<string>			m_receiveQueue = new Queue<string>();
	/// <summary>
	/// The request awaiting its reply; None means nothing is in flight, which ProcessSendBuffer
	/// requires before starting another.
	/// </summary>
	eReq					m_curReq = eReq.None;
	Dictionary<eReq, NetBase>	m_req_netFunc = new Dictionary<eReq, NetBase>();

	void Init()
	{
		eReq[] reqArr = Enum.GetValues(typeof(eReq)) as eReq[];
		foreach( eReq req in reqArr ) {
			if( req == eReq.None )
				continue;

			// Adds one handler component per eReq value, named "Req" plus the value; values with
			// no such class are logged and skipped, so later dictionary lookups for them throw.
			NetBase netFunc = gameObject.AddComponent("Req"+req) as NetBase;
			if( netFunc == null ) {
				Debug.LogError("Invalid Class " + req);
				continue;
			}
			m_req_netFunc.Add(req, netFunc);
		}
		m_aesChipter = new AESCipher(SelectorData.GD.encryptKey, SelectorData.GD.encryptKey);

		DontDestroyOnLoad( gameObject );
	}

	void Update()
	{
		switch( m_netState ) {
		case NET_STATE.DISCONNECTED:
			ProcessSendBuffer();
			break;
		case NET_STATE.CONNECTING:
		case NET_STATE.CONNECTED:
		case NET_STATE.SEND:
		case NET_STATE.RECV:
			break;
		// A connect failure and a forced disconnect both pause the loop and show a message box;
		// the forced case sets retryCount to 5, so the callback raises it to 6 and goes straight
		// to relogin.
		case NET_STATE.CONNECT_FAIL:
			m_netState = NET_STATE.PAUSE;
			
			UIButtonClick.s_locked = false;
			UINotificationCenter.Instance.PostNotification(NOTIFICATION.SHOW_LOADING, false);
			UIManager.Instance.Message( UIUtil.GetText(SYSTEM_STRING.NOTICE), UIUtil.GetText(SYSTEM_STRING.NETWORK), MSG_BOX_TYPE.OK, _FnReconnect );
			break;
		case NET_STATE.FORCE_DISCONNECTED:
			retryCount = 5;
			m_netState = NET_STATE.PAUSE;
			
			UIButtonClick.s_locked = false;
			UINotificationCenter.Instance.PostNotification(NOTIFICATION.SHOW_LOADING, false);
			UIManager.Instance.Message( UIUtil.GetText(SYSTEM_STRING.NOTICE), UIUtil.GetText(SYSTEM_STRING.NETWORK), MSG_BOX_TYPE.OK, _FnReconnect );
			break;
		}

		// Excute
		if( m_receiveQueue.Count > 0 ) {
			string data = m_receiveQueue.Dequeue();
			if( SelectorData.GD.packetEncrypt && m_req_netFunc[m_curReq].IsEncrypt ) {
				data = m_aesChipter.Decrypt( data.Replace("rhp:", string.Empty) );
			}
			m_req_netFunc[m_curReq].Excute( data );
			m_req_netFunc[m_curReq].OnReceive();

			// Clearing m_curReq lets ProcessSendBuffer start the next queued packet once the state
			// returns to DISCONNECTED.
			m_curReq = eReq.None;

			UINotificationCenter.Instance.PostNotification(NOTIFICATION.SHOW_LOADING, false);
		}
	}

	/// <summary>
	/// The action is attached to the handler's onReceive when the packet is actually sent, not
	/// here.
	/// </summary>
	public void Send( eReq req, Action<int> action = null, params object[] param )
	{
		string send = m_req_netFunc[req].Generate(param);

		if( SelectorData.GD.packetEncrypt && m_req_netFunc[req].IsEncrypt ) {
			send = "rhp:" + m_aesChipter.Encrypt( send );
		}
		m_sendQueue.Enqueue( new PacketData(req, action, send) );

		ProcessSendBuffer();
	}

#region <<Master>>
	protected void ProcessSendBuffer()
	{
		if( m_curReq != eReq.None )
			return;

		if( m_sendQueue.Count <= 0 )
			return;

		if( s_showLoadingProgress ) {
			UINotificationCenter.Instance.PostNotification(NOTIFICATION.SHOW_LOADING, true);
		}

		// Peek rather than Dequeue keeps the packet queued until a connect succeeds, so a
		// reconnect sends the same packet.
		PacketData pack = m_sendQueue.Peek();
		m_curReq = pack.reqType;

		m_netState = NET_STATE.CONNECTING;
		network.Connect( SelectorData.GD.Server.GameServerIP, SelectorData.GD.Server.GameServerPort );
	}

	protected override int OnNetworkClient(NETEVENT cmd, string value, bool connected = true)
	{
		switch( cmd ) {
		case NETEVENT.CONNECT:
			if( connected ) {
				// The packet leaves the queue only here, after a successful connect.
				PacketData pack = m_sendQueue.Dequeue();

				m_req_netFunc[m_curReq].onReceive = pack.action;
				network.client.Send( pack.data, false );
				m_netState = NET_STATE.SEND;
				if( SelectorData.GD.showNetLog ) {
					string logData = pack.data.Replace("rhp:", string.Empty);
					if( SelectorData.GD.packetEncrypt && m_req_netFunc[m_curReq].IsEncrypt ) {
						logData = m_aesChipter.Decrypt( logData );
					}
					Debug.Log(string.Format(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>> SendPacket : {0}\nData : {1}", pack.reqType, logData ) );
				}
			}
			else {
				m_netState = NET_STATE.CONNECT_FAIL;
			}
			break;
		case NETEVENT.RECEIVE:
			if( SelectorData.GD.showNetLog ) {
				string logData = value.Replace("rhp:", string.Empty);
				if( SelectorData.GD.packetEncrypt && m_req_netFunc[m_curReq].IsEncrypt ) {
					logData = m_aesChipter.Decrypt( logData );
				}
				Debug.Log(string.Format("<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<< ReceivePacket : {0}\nData : {1}", m_curReq, logData));
			}
			// The raw text is queued, and decryption and handling wait for Update; any reply
			// resets the retry count.
			m_receiveQueue.Enqueue( value );
			m_netState = NET_STATE.RECV;
			retryCount = 0;
			break;
		case NETEVENT.DISCONNECT:
			// A disconnect before a reply arrives counts as a drop; after a reply it is the normal
			// end of a request.
			if( m_netState != NET_STATE.RECV ) {
				Debug.LogError("TCP Disconnected!! : " + m_curReq);
				m_netState = NET_STATE.FORCE_DISCONNECTED;
			}
			else {
				m_netState = NET_STATE.DISCONNECTED;
			}
			break;
		default:
			Debug.LogError(string.Format("Invalid Commnad ({0})", cmd));
			break;
		}
		return 0;
	}
#endregion

#region <<Message Box Return>>
	void _FnReconnect(MSG_BOX_RETURN ret)
	{
		// Starting from 0, presses 1 to 4 reconnect, and the fifth clears the queue and relogs in.
		retryCount++;
		if( retryCount < 5 ) {
			m_netState = NET_STATE.CONNECTING;
			network.Connect( SelectorData.GD.Server.GameServerIP, SelectorData.GD.Server.GameServerPort );

			if( s_showLoadingProgress ) {
				UINotificationCenter.Instance.PostNotification(NOTIFICATION.SHOW_LOADING, true);
			}
		}
		else {
			_Clear();
			UIUtil.ReLogin();
		}
	}

	void _FnRestart(MSG_BOX_RETURN ret)
	{
		_Clear();
		UIUtil.ReLogin();
	}

	/// <summary>
	/// Drops all queued packets and the in-flight request, returning to the idle state.
	/// </summary>
	void _Clear()
	{
		m_curReq = eReq.None;
		m_sendQueue.Clear();
		m_netState = NET_STATE.DISCONNECTED;
	}
#endregion
}
