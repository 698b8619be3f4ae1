/// <summary>
/// BuildUpArtsSpell_SC build_up_result: 1 is success.
/// </summary>
public enum UPGRADE_RESULT
{
	SUCESSED = 1,
}
