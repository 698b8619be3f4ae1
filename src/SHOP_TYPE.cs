/// <summary>
/// Shop kinds start at 1, EXTENSION aliases SLOT at 3, ETC is 4, FREE_BOOSTER skips to 6.
/// </summary>
public enum SHOP_TYPE
{
	BOOSTER_PACK = 1,
	STARTER_PACK,
	SLOT,
	EXTENSION = SLOT,
	ETC,
	FREE_BOOSTER = 6
}
