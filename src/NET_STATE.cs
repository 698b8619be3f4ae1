/// <summary>
/// NetManager's connection state machine.
/// </summary>
public enum NET_STATE
{
	DISCONNECTED = 0,
	CONNECTING,
	CONNECTED,
	SEND,
	RECV,
	CONNECT_FAIL,
	FORCE_DISCONNECTED,
	PAUSE,
}
