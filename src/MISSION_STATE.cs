/// <summary>
/// The server's Mission_SC state: 0 not cleared, 1 cleared.
/// </summary>
public enum MISSION_STATE
{
	NONE = 0,
	CLEARED = 1,
}
