/// <summary>
/// ReqCardStore compares this with (int)CURRENCY, so WIXOS_MEDAL is CURRENCY.WM's 1.
/// </summary>
public enum INVENTORY_CASH
{
	WIXOS_MEDAL = 1,
}
