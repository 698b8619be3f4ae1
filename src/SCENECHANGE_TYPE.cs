/// <summary>
/// Two scene change kinds: LRIGSELECT is 0 and BOOSTERSHOP is 1.
/// </summary>
public enum SCENECHANGE_TYPE
{
	LRIGSELECT,
	BOOSTERSHOP
}
