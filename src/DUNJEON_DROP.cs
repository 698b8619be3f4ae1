/// <summary>
/// DunjeonDrop_SC state: 1 when the dungeon was dropped.
/// </summary>
public enum DUNJEON_DROP
{
	DROPPED = 1,
}
