/// <summary>
/// Five-member enum numbered 0 to 4, starting from _MAIN_L as zero.
/// </summary>
public enum eSummonType
{
	_MAIN_L = 0,
	_SUMMON_L,
	_MAIN_R,
    _SUMMON_R,
	_SUMMON_AUTO,
}
