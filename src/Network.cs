/*
 * Reacts to network events from Master by logging connection success or failure, received values
 * and disconnects, and always returns 0. On Awake it starts a local server and connects to a fixed
 * endpoint.
 */
using UnityEngine;

public class Network : Master
{
	protected override int OnNetworkClient(NETEVENT cmd, string value, bool connected)
	{
		switch (cmd)
		{
			case NETEVENT.CONNECT: // 연결
				if (connected)
					UnityEngine.Debug.Log("연결에 성공하였습니다.");
				else
					UnityEngine.Debug.Log("연결에 실패하였습니다.");
				break;
			case NETEVENT.SEND: // 전송
				break;
			case NETEVENT.RECEIVE: // 수신
				string result = string.Format("{0}", value);
				UnityEngine.Debug.Log(result);
				break;
			case NETEVENT.DISCONNECT: // 연결끊김
				UnityEngine.Debug.Log("연결이 끊어졌습니다.");
				break;
		}
		return 0;
	}

	void Awake()
	{
		network.StartServer(15003); // 본인의 아이피, 본인의 포트
		network.Connect("203.0.113.10", 15003); // 접속하고자 하는 아이피, 포트
	}
}
