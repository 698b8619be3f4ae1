/// <summary>
/// How MissionData.Progress applies a report: ADD adds it, CHANGE overwrites, UNKNOWN ignores it.
/// </summary>
public enum MISSION_PROGRESS_TYPE
{
	UNKNOWN = 0,
	ADD,
	CHANGE,
}
