/// <summary>
/// What Master reports to OnNetworkClient.
/// </summary>
public enum NETEVENT
{
	CONNECT = 0,
	SEND,
	RECEIVE,
	DISCONNECT,
}
