/// <summary>
/// 유닛의 상태
/// </summary>
public enum eUnitState
{
	/// <summary>
	/// Values follow declaration order from 0; _DIE is last at 8.
	/// </summary>
	_STAY = 0, // 대기
	_SUMMON,   // 소환
	_MOVE ,	   // 이동
	_ATTACK ,  // 공격
    _DAMAGE,   // 피해
	_HEAL ,	   // 치료
    _SKILL ,   // 스킬
    _BUFF ,    // 효과
    _DIE,      // 사망
}
