/// <summary>
/// Compared with mission_param0, where the table writes 0 for total (1 is cumulative).
/// </summary>
public enum MISSION_COLLECT_TYPE
{
	TOTAL = 0,
}
