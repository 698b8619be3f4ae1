/// <summary>
/// Text ids are SYSTEM_STRING.CURRENCY_SP + (int)currency (CURRENCY_SELECTOR_POINT 1000272 to
/// CURRENCY_STAMINA 1000276), and WM must equal INVENTORY_CASH.WIXOS_MEDAL. Names are bill_type text.
/// </summary>
public enum CURRENCY
{
	SP = 0,
	WM = 1,
	TICKET = 2,
	ENA = 3,
	STAMINA = 4,
}
