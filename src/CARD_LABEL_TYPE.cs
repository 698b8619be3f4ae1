/// <summary>
/// UIDeckShiguni cycles with += 1 and wraps to LEVEL at Enum.GetValues().Length, so values run from
/// 0 with no gaps; add new labels after LEVEL.
/// </summary>
public enum CARD_LABEL_TYPE
{
	LEVEL = 0,
}
