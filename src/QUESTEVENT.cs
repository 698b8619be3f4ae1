/// <summary>
/// Lists twelve quest event identifiers, numbered implicitly from 0 upward in declared order.
/// </summary>
public enum QUESTEVENT
{
	_BATTLE1,
	_BATTLE2,
	_BATTLE3,
	_CARD1,
	_CARD2,
	_RESULT,
	_ENEMYSUMMON1,
	_ACTION1,
	_ARTS1,
	_ARTS2,
	_UNITCHANGE,
	_WPCHARGE,
}
