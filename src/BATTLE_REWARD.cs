/// <summary>
/// Reward lists of the infinite battle; parsed by name from button parameters.
/// </summary>
public enum BATTLE_REWARD
{
	PRELIMINARY = 0,
	FINAL,
	RANK,
}
