/// <summary>
/// 0 to 5 in the order UnitLoader builds and walks its six states; _LoaderState[(int)state] must be
/// that state, so no gaps and no reordering.
/// </summary>
public enum LOADERSTATE
{
	UNIT = 0,
	CARD,
	CHARICON,
	LURIGICON,
	BACKGROUND,
	EFFECT,
}
