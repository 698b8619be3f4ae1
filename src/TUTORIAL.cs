/// <summary>
/// Two-member enum; BATTLE_START is 0 and END is 1 by declaration order.
/// </summary>
public enum TUTORIAL
{
	BATTLE_START,
	END,
}
