/// <summary>
/// Reward item ids. EXP_STONE is the card item 1500034, whose icon is its main parameter, as the
/// login bonus and mugen screens do with the literal id.
/// </summary>
public enum ITEM_KEY
{
	EXP_STONE = 1500034,
}
