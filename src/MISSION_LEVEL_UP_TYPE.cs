/// <summary>
/// Compared with mission_param0, where the table writes 0 for total (1 is ranking).
/// </summary>
public enum MISSION_LEVEL_UP_TYPE
{
	TOTAL = 0,
}
