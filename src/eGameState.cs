/// <summary>
/// Enum with None at -1 and the rest counting upward from 0 in order.
/// </summary>
public enum eGameState
{
	None = -1,
	_READYBATTLE = 0,
	_INIT,
	_SETBATTLE ,
	_BATTLE ,
    _ENDBATTLE,
	_RESULT ,
	_WAITINGEND,
}
