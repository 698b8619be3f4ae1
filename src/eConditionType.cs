/// <summary>
/// Seven-member enum numbered 0 to 6, starting from ATTACK as zero.
/// </summary>
public enum eConditionType
{
	ATTACK = 0,
	DEFFENCE,
	MOVE,
	CRI_DAMAGE,
	CRI_CHANCE,
	ATTACK_SPEED,
	HP,
}
