/// <summary>
/// ReqItemStore idx sent to the server: 0 card slot, 1 deck, 2 stamina, 3 final ticket.
/// </summary>
public enum StoreType
{
	STAMINA = 2,
	FINAL_BATTLE = 3,
}
