/// <summary>
/// Saved as numbers (JSON in PlayerPrefs), so reordering changes saved choices. The order is also
/// UIDeckSortPopup's button order: its masks show buttons 0-2, 5-7 always, 9 for arts, 8 for spells,
/// 10-12 and 18 for signi, 13-16 for the manage list.
/// </summary>
public enum CARD_SORT
{
	ELELMENTAL_BLUE = 0,
	ELELMENTAL_RED,
	ELELMENTAL_WHITE,
	ELELMENTAL_GREEN,
	ELELMENTAL_BLACK,
	LEVEL,
	RARITY,
	GET_ORDER,
	COST,
	ARTS_COST,
	HP,
	ATK,
	DEF,
	RULIGU,
	SHIGUNI,
	ARTS,
	SPELL,
	SKILL_LEVEL,
	ATK_TYPE,
}
