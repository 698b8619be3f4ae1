/// <summary>
/// Mission_Data.mission_type is cast to this, so the numbers are the table's. They run 1 to 23 in
/// the order of the MS_ texts (4000001 on); 0 is no mission.
/// </summary>
public enum MISSION_TYPE
{
	BATTLE_WIN = 1,
	CLEAR_STORY = 2,
	CLEAR_STORY_CLEARED = 3,
	CLEAR_DAILY_DUNGEON = 4,
	MUGEN_BATTLE_WIN = 5,
	GET_CARD = 6,
	BUY_CARD = 7,
	LEVEL_UP = 8,
	COLLECT_CURRENCY = 9,
	COLLECT_SELECTOR_POINT = 10,
	COLLECT_WIXOS_MEDAL = 11,
	CARD_ENCHANT = 12,
	LRIG_UPGRADE = 13,
	LRIG_EVOLUTION = 14,
	SIGN_UPGRADE = 15,
	SIGN_UPGRADE_SP = 16,
	SIGN_REBIRTH = 17,
	ARTS_UPGRADE = 18,
	SPELL_UPGRADE = 19,
	EXTEND_SLOT = 20,
	EXTEND_DECK_SLOT = 21,
	NEW_DECK = 22,
	GET_LOGIN_BONUS = 23,
}
