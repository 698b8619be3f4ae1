/// <summary>
/// battle_kind as sent for infinite battles: 0 preliminary, 1 final (the ranked infinite battle),
/// 2 time attack.
/// </summary>
public enum BATTLE_DROP_KIND
{
	INFINITE = 1,
}
