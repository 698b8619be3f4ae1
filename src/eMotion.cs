/// <summary>
/// Unit motion states, kept as int constants because SummonObj stores them in int nState and
/// compares without casts. IDLE is 0: setUnitData resets nState to 0, and only state 0 may start a
/// new move.
/// </summary>
public static class eMotion
{
	public const int IDLE = 0;
	public const int MOVE = 1;
	public const int ATTACK = 2;
	public const int DA_ATT = 3;
	public const int DAMAGE = 4;
	public const int SKILL = 5;
	public const int BUFF = 6;
	public const int DIE = 7;
	public const int INTRO = 8;
}
