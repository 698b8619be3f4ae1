/// <summary>
/// Limited purchases counted by MyInstanceData, in ReqItemStore's order: 0 card slot, 1 deck.
/// </summary>
public enum LIMIT_TYPE
{
	SLOT = 0,
	DECK = 1,
}
