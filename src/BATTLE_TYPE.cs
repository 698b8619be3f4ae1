/// <summary>
/// Stage ids divided by 1000000 are compared with DAILY and STORY, and UIUtil.GetStageType's
/// categories are 110 daily, 120 story, 130 preliminary, 131 final, 140 time attack, 150 event.
/// FINAL shares 13 with PRELIMINARY there, so it takes the next free number, 16.
/// </summary>
public enum BATTLE_TYPE
{
	UNKNOWN = 0,
	TUTORIAL_A = 1,
	TUTORIAL_B = 2,
	DAILY = 11,
	STORY = 12,
	PRELIMINARY = 13,
	TIMEATTACK = 14,
	EVENT = 15,
	FINAL = 16,
}
