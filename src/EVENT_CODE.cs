/// <summary>
/// GachaFreeInfo_SC gacha_kind is cast to this, so the numbers are the server's gacha kinds.
/// </summary>
public enum EVENT_CODE
{
	GACHA_FREE_WM = 1,
	GACHA_FREE_SP = 2,
}
