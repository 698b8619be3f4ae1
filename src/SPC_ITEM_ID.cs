/// <summary>
/// Item IDs use explicit anchors; CARD_SLOT1 is 1500022 and CARD reaches 1500034 by implicit
/// counting.
/// </summary>
public enum SPC_ITEM_ID
{
	FINAL_TICKET = 1500019,
	CARD_SLOT5 = 1500021,
	CARD_SLOT1,
	DECK_SLOT,
	SP = 1500029,
	FP,
	ENA,
	EXP,
	WM,
	CARD
}
