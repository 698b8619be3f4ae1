/// <summary>
/// Five rarity levels with implicit values 0 through 4, NORMAL to LEGEND.
/// </summary>
public enum RARITY
{
	NORMAL,
	MAGIC,
	RARE,
	UNIQUE,
	LEGEND
}
